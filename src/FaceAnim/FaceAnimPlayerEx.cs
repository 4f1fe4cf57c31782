/*
 * A Unity component that renders a layered face animation into a render texture: the base texture
 * is drawn as a GL quad and each part track's current frame over it. SetInfo must run first, since
 * Play, UpdateWrapper and RenderAnim return early while the target is null. With useInnerUpdate
 * set, Unity's Update feeds Time.deltaTime to UpdateWrapper; clear it to drive timing externally.
 * Redraws happen only when a part changes frame or Play forces one.
 */
using System;
using UnityEngine;

namespace FaceAnim
{
	public class FaceAnimPlayerEx : MonoBehaviour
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
		public bool useInnerUpdate = true;
		/// <summary>
		/// Turns quad coordinates -1..1 into the 0..1 ortho range with Y flipped, so (-1,-1) maps
		/// to (0,1).
		/// </summary>
		private Matrix4x4 kBaseMatrix = Matrix4x4.TRS(new Vector3(0.5f,0.5f,0),Quaternion.identity,new Vector3(0.5f,-0.5f,1.0f));

		/// <summary>
		/// Also renames rt, and because DoDestroy destroys it, the component takes ownership.
		/// Passing an idle asset starts it immediately.
		/// </summary>
		public void SetInfo(Texture2D oldTexture,RenderTexture rt,FaceAnimAsset idleAnimAsset,Shader drawShader) {
			this.targetRT = rt;
			this.targetRT.name ="FaceAnim_" + this.GetHashCode();
			this.shaderPassIndex = 0;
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
		public void UpdateWrapper(float delta_time) {
			if(targetRT==null)return ;
			if(currentAnimAsset==null) return ;
			if(!isPlaying) return ;
			currentTime += delta_time;
			// Looping wraps time, so length 2 and time 2.5 resume at 0.5. A non-idle one-shot
			// switches to idle. Otherwise the last frame is drawn, playback stops and
			// currentAnimAsset is cleared.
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
		/// <summary>
		/// Skipped when useInnerUpdate is false, leaving timing to callers of UpdateWrapper.
		/// </summary>
		void Update() {
			if(useInnerUpdate) {
				var dt = Time.deltaTime;
				UpdateWrapper(dt);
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

		/// <summary>
		/// Returns early when the idle animation is current, or when both are null, so idle is
		/// never stopped.
		/// </summary>
		public void Stop() {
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

			// Play passes isForce so that a freshly started animation draws even when its frame
			// selection equals the previous one.
			if(!RecalPartFrameIndexArray(animAsset) && !isForce) {
				return ;
			}
			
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

			var count = animAsset.part_anim_list.Count;
			for(int i=0; i< count; i++) {
				var frame = aryFrames[i];
				if(frame != null) {
					RenderPartFrame(frame);
				}
			}
		}

		/// <summary>
		/// Each track is scanned as a running sum of durations, and the first frame ending at or
		/// after currentTime wins; frame_asset frames are searched sub-frame by sub-frame.
		/// Durations 0.2 and 0.3 at time 0.4 pick the second frame, and past 0.5 the part gets
		/// null. Returns true when the array was reallocated or any entry changed.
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
			// Frames at the default tile value of -1, or without a texture, are skipped.
			if(frame.tile_x<0 || frame.tile_y<0 || frame.tex == null) {
				return ;
			}
			Vector3 scale  = new Vector3(frame.scale, frame.scale, 1.0f);

			RenderTexture.active = targetRT;
			targetRT.MarkRestoreExpected ();
			Graphics.SetRenderTarget(targetRT);
			drawMaterial.mainTexture = frame.tex;
			// With 4 columns and tile_x 2, a scale of 0.25 and an offset of 0.5 show the third
			// column's cell.
			drawMaterial.mainTextureScale = new Vector2(1.0f/frame.tile_x_count,1.0f/frame.tile_y_count);
			drawMaterial.mainTextureOffset = new Vector2((float)frame.tile_x/frame.tile_x_count,(float)frame.tile_y/frame.tile_y_count);
			var matrix = Matrix4x4.TRS(frame.pos,Quaternion.Euler(0,0,frame.rot),scale);
			drawMaterial.SetPass(shaderPassIndex);

			GL.PushMatrix();
			GL.LoadOrtho();
			// The frame's TRS runs before kBaseMatrix, so pos is in -1..1 quad units. At scale
			// 0.5, pos (0,0) covers ortho 0.25..0.75.
			GL.modelview = kBaseMatrix*matrix;
			GLDrawQuad();
			GL.PopMatrix();

			if(frame.is_create_mirror) {

				// A negative U scale with offset (tile_x+1)/count flips the cell horizontally, and
				// the copy is placed at -pos.x with negated rotation.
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
