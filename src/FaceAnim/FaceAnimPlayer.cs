/*
 * Draws a layered face animation into a render texture. Each redraw covers the target with the
 * base texture, then adds one tile-sampled quad per part track, optionally mirrored. Update
 * advances currentTime, and RecalPartFrameIndexArray stores each part's frame for that time in
 * aryFrames. RenderAnim then redraws only when that selection changes or Play forces it. Ended
 * one-shot animations fall back to the idle animation when one was given.
 */
using System;
using UnityEngine;

namespace FaceAnim
{
	public class FaceAnimPlayer
	{
		RenderTexture targetRT=null;
		Texture2D baseTexture=null;
		Material drawMaterial=null;
		int shaderPassIndex=0;
		Frame[] aryFrames = null;
		public float currentTime{get;set;}
		public bool isPlaying{get;set;}
		FaceAnimAsset idleAnimAsset = null;
		public FaceAnimAsset currentAnimAsset{get;private set;}
		public const int kFaceSize = 512;
		public const string kFaceGameObjectName = "face";
		/// <summary>
		/// Maps the quad's -1..1 coordinates into GL.LoadOrtho's 0..1 space with Y flipped: (-1,-1)
		/// lands at (0,1) and (1,1) at (1,0).
		/// </summary>
		private Matrix4x4 kBaseMatrix = Matrix4x4.TRS(new Vector3(0.5f,0.5f,0),Quaternion.identity,new Vector3(0.5f,-0.5f,1.0f));
		private bool useGLBlit =false;

		/// <summary>
		/// DoDestroy releases and destroys rt, so the player owns it after construction. An
		/// isUseGLBlit above zero draws the base layer as a GL quad instead of using Graphics.Blit.
		/// </summary>
		public FaceAnimPlayer(Texture2D oldTexture,RenderTexture rt,FaceAnimAsset idleAnimAsset,Shader drawShader,int isUseGLBlit) {
			this.targetRT = rt;
			this.targetRT.name ="FaceAnim_" + this.GetHashCode();
			this.shaderPassIndex = 0;
			this.useGLBlit = isUseGLBlit > 0;
			this.baseTexture = oldTexture;
			this.drawMaterial = new Material(drawShader);
			this.idleAnimAsset = idleAnimAsset;
			if(idleAnimAsset!=null) {
				Play(idleAnimAsset);
			}
		}

		public void DoDestroy() {
			if(targetRT!=null) {
				targetRT.Release();
				UnityEngine.GameObject.DestroyImmediate(targetRT);
				targetRT = null;
			}

			this.baseTexture = null;

			UnityEngine.Object.Destroy(drawMaterial);
			this.currentAnimAsset = null;
			this.aryFrames = null;
			this.idleAnimAsset = null;
			
		}

		public void Update(float delta_time) {
			if(targetRT==null)return ;
			if(currentAnimAsset==null) return ;
			if(!isPlaying) return ;
			currentTime += delta_time;
			// Looping wraps time, so length 1.0 and time 1.25 become 0.25. A non-idle one-shot
			// hands over to the idle animation. Otherwise the final frame is drawn and
			// currentAnimAsset is cleared, so later calls return early.
			if(currentTime > currentAnimAsset.length) {
				if(currentAnimAsset.is_loop) {
					currentTime %= currentAnimAsset.length;
					RenderAnim(currentAnimAsset,false);
				}else{
					if(idleAnimAsset!=null && currentAnimAsset!=idleAnimAsset) {
						Play(idleAnimAsset);
					}else{
						currentTime = currentAnimAsset.length;
						RenderAnim(currentAnimAsset,false);
						isPlaying = false;
						this.currentAnimAsset = null;
					}
				}
			}else{
				RenderAnim(currentAnimAsset,false);
			}
		}

		public void Play(FaceAnimAsset  animAsset) {
			if (baseTexture == null) return;

			if (targetRT == null)return ;

			if(animAsset == null) {
				Debug.LogError("FaceAnimAsset Is Null");
				return ;
			}

			this.currentAnimAsset = animAsset;
			this.currentTime = 0.0f;
			this.isPlaying  = true;
			RenderAnim(currentAnimAsset,true);
		}

		public void Stop() {
			// This is a no-op when the idle animation is already current, including when both are
			// null, so idle playback is never interrupted.
			if(currentAnimAsset == idleAnimAsset) {
				return ;
			}
			currentAnimAsset = null;
			isPlaying = false;
			if(idleAnimAsset != null) {
				Play(idleAnimAsset);
			}
		}

		public void RenderAnim(FaceAnimAsset animAsset, bool isForce) {
			if(animAsset == null || targetRT==null)return ;

			if(!RecalPartFrameIndexArray(animAsset) && !isForce) {
				return ;
			}
			
			if (useGLBlit) {
				RenderTexture.active = targetRT;
				targetRT.MarkRestoreExpected ();
				Graphics.SetRenderTarget(targetRT);
				drawMaterial.mainTexture = baseTexture;
				drawMaterial.mainTextureOffset = Vector2.zero;
				drawMaterial.mainTextureScale = Vector2.one;

				drawMaterial.SetPass(shaderPassIndex);

				GL.PushMatrix();
				GL.LoadOrtho();
				GL.modelview = kBaseMatrix;
				GLDrawQuad ();
				GL.PopMatrix();
			} else {
				Graphics.Blit(this.baseTexture, targetRT, drawMaterial);
			}
			// Later parts draw over earlier ones. A null entry means the part has no frame at
			// currentTime.
			var count = animAsset.part_anim_list.Count;
			for(int i=0; i< count; i++) {
				var frame = aryFrames[i];
				if(frame != null) {
					RenderPartFrame(frame);
				}
			}
		}
		
		/// <summary>
		/// Walks each part's cumulative durations and keeps the first frame whose end reaches
		/// currentTime, expanding frame_asset frames into sub-frames. With durations 0.1 and 0.1,
		/// time 0.15 picks the second frame and 0.25 picks none. Returns true on reallocation or
		/// any changed entry.
		/// </summary>
		bool RecalPartFrameIndexArray(FaceAnimAsset animAsset) {
			bool is_need = false;
			int count = animAsset.part_anim_list.Count;
			if(aryFrames == null || aryFrames.Length != count) {
				this.aryFrames = new Frame[count];
				is_need = true;
			}
			for(int i=0; i< count; i++) {
				var part = animAsset.part_anim_list[i];

				float part_len = 0.0f;
				Frame ret_frame = null;

				for(int j=0; j< part.frame_list.Count; j++) {
					var frame = part.frame_list[j];
					if(frame.frame_asset==null) {
						part_len += frame.duration;
						if(part_len >= currentTime) {
							ret_frame = frame;
						}
					}else{
						for(int k=0; k< frame.frame_asset.frame_list.Count; k++) {
							var sub_frame = frame.frame_asset.frame_list[k];
							part_len += sub_frame.duration;
							if(part_len >= currentTime) {
								ret_frame = sub_frame;
								break;
							}
						}
					}
					if(ret_frame!=null)  {
						break;
					}
				}

				if(aryFrames[i] != ret_frame) {
					is_need = true;
					aryFrames[i] = ret_frame;
				}
			}
			return is_need;
		}

		public void RenderPartFrame(Frame frame) {
			// Frames still at Reset's tile value of -1, or without a texture, draw nothing.
			if(frame.tile_x<0 || frame.tile_y<0 || frame.tex == null) {
				return ;
			}
			Vector3 scale  = new Vector3(frame.scale, frame.scale, 1.0f);

			RenderTexture.active = targetRT;
			targetRT.MarkRestoreExpected ();
			Graphics.SetRenderTarget(targetRT);
			drawMaterial.mainTexture = frame.tex;
			// Samples one cell of a tile_x_count by tile_y_count grid. With 2 columns and tile_x
			// 1, a scale of 0.5 and an offset of 0.5 map U 0..1 to 0.5..1.
			drawMaterial.mainTextureScale = new Vector2(1.0f/frame.tile_x_count,1.0f/frame.tile_y_count);
			drawMaterial.mainTextureOffset = new Vector2((float)frame.tile_x/frame.tile_x_count,(float)frame.tile_y/frame.tile_y_count);
			var matrix = Matrix4x4.TRS(frame.pos,Quaternion.Euler(0,0,frame.rot),scale);
			drawMaterial.SetPass(shaderPassIndex);

			GL.PushMatrix();
			GL.LoadOrtho();
			// The frame's TRS applies in quad space before kBaseMatrix, so pos uses -1..1 units. A
			// centred frame at scale 0.5 covers the middle half of the target.
			GL.modelview = kBaseMatrix*matrix;
			GLDrawQuad();
			GL.PopMatrix();

			if(frame.is_create_mirror) {

				// A negative U scale with offset (tile_x+1)/count reads the same cell right to
				// left, and the quad sits at mirrored x with opposite rotation.
				drawMaterial.mainTextureScale = new Vector2(-1.0f/frame.tile_x_count,1.0f/frame.tile_y_count);
				drawMaterial.mainTextureOffset = new Vector2((frame.tile_x+1.0f)/frame.tile_x_count,(float)frame.tile_y/frame.tile_y_count);
				matrix.SetTRS(new Vector2(-frame.pos.x,frame.pos.y),Quaternion.Euler(0,0,-frame.rot),scale);
				drawMaterial.SetPass(shaderPassIndex);
				GL.PushMatrix();
				GL.LoadOrtho();
				GL.modelview = kBaseMatrix*matrix;
				GLDrawQuad();
				GL.PopMatrix();
			}
			Graphics.SetRenderTarget(null);
			RenderTexture.active = null;
		}

		private void GLDrawQuad () {
			// Compute quad vertices.
			// We need to map any input region into a fullscreen quad in a vertex shader.

			// top-left
			GL.Begin(GL.QUADS);

			GL.TexCoord2(0.0f, 1);
			GL.Vertex3(-1.0f, -1.0f, 0.1f);

			// top-right
			GL.TexCoord2(1, 1);
			GL.Vertex3(1.0f, -1.0f, 0.1f);

			// bottom-right
			GL.TexCoord2(1, 0.0f) ;
			GL.Vertex3(1.0f, 1.0f, 0.1f);

			// bottom-left
			GL.TexCoord2(0.0f, 0.0f);
			GL.Vertex3(-1.0f, 1.0f, 0.1f);

			GL.End();
		}


	}
}
