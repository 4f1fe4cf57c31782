/*
 * Shows a range marker for an arbitrary polygon given by rangeInfo.pos, whose points are in
 * thousandths on the ground plane. After the batch load of the prefab and texture, OnAssetLoaded
 * attaches the prefab and textures its material instance. SetMesh then replaces the mesh on the
 * child named "renderer" with a triangle fan built around the polygon's centroid, with UVs
 * stretched over the points' bounding box. OnRangeInfo does nothing, since the mesh already
 * carries the size; OnTransform places the marker and may turn it to face dir.
 */
using Game.Asset;
using Game.BussinessData;
using System;
using UnityEngine;

namespace Game.Bussiness{
    public class PolygonRange : RangeBase
    {
        private const string circlePrefab = "GeometryRange/polygon.prefab";

        private string texPath;

        public PolygonRange()
        {
            type = RangeDefine.RangeType.polygon;
        }

        protected override void __delete()
        {
            if (rangeObj != null)
            {
                UnityEngine.Object.Destroy(rangeObj);
                rangeObj = null;
                // The texture reference was taken when the asset loaded, together with rangeObj.
                AssetMgrProxy.Instance.DecreaseReferenceCount(texPath);
            }
            base.__delete();
        }

        protected override void OnCreate()
        {
            texPath = string.Format("GeometryRange/Tex/{0}.png", rangeInfo.tex);

            var batchList = new System.Collections.Generic.List<AssetBatchElement>();
            batchList.Add(new AssetBatchElement { path = circlePrefab, type = AssetType.Prefab });
            batchList.Add(new AssetBatchElement { path = texPath, type = AssetType.Object });
            assetLoader = new AssetBatchLoader();
            assetLoader.AddListener(OnAssetLoaded);
            assetLoader.LoadAll(batchList);
        }

        protected void OnAssetLoaded()
        {
            rangeObj = assetLoader.Pop(circlePrefab) as GameObject;
            rangeObj.transform.SetParentNormalized(this.transform);
            rangeMat = rangeObj.GetComponentInChildren<Renderer>().material;
            AssetAutoReleaser releaser = rangeObj.GetAssetAutoReleaserComponent();
            rangeMat.mainTexture = assetLoader.Pop(texPath) as Texture;
            releaser.Add(texPath);
            AssetMgrProxy.Instance.IncreaseReferenceCount(texPath);
            int rangeLayer = MultiPlayer.Instance.TranslateLayer(KvData.Layer.customLayer3, Facade.GetProxy<BattlePvpProxy>().groupIndex);
            BaseUtils.ChangeLayers(rangeObj, rangeLayer);
            DeleteAssetLoader();
            SetMesh();
            RangeLoaded();
        }

        protected void SetMesh()
        {
            // SetMesh needs the prefab to have a direct child named "renderer" that carries a
            // MeshFilter.
            MeshFilter meshFilter = rangeObj.transform.Find("renderer").gameObject.GetComponent<MeshFilter>();
            AabbBox abBox = new AabbBox();
            // Bounds start at -1, which marks them unset, so the first point seeds all four and
            // later points widen them.
            foreach (var item in rangeInfo.pos)
            {
                if (abBox.minX == -1 || item.x < abBox.minX)
                {
                    abBox.minX = item.x;
                }

                if (abBox.maxX == -1 || item.x > abBox.maxX)
                {
                    abBox.maxX = item.x;
                }

                if (abBox.minY == -1 || item.y < abBox.minY)
                {
                    abBox.minY = item.y;
                }

                if (abBox.maxY == -1 || item.y > abBox.maxY)
                {
                    abBox.maxY = item.y;
                }
            }

            // Width and height serve as divisors for the UVs, so the points need to span some
            // distance on both axes.
            abBox.width = System.Math.Abs(abBox.maxX - abBox.minX);
            abBox.height = System.Math.Abs(abBox.maxY - abBox.minY);

            float pC = 0, cX = 0, cY = 0;
            int vertCount = rangeInfo.pos.Length;
            Vector2[] uv = new Vector2[vertCount * 3];
            int[] triangle = new int[vertCount * 3];
            Vector3[] vert = new Vector3[vertCount * 3];

            // This is a shoelace sum over the edges from p[i-1] to p[i mod n], where each term is
            // a signed double area over 2000. For the square (0,0),(2000,0),(2000,2000),(0,2000)
            // the terms are 0, -2000, -2000, 0, so pC is -4000 and the sums give a centroid of
            // (1000,1000). The sign cancels in the division.
            for (int i = 1; i <= vertCount; i++)
            {
                int vIndex = i % vertCount;
                int point1x = rangeInfo.pos[vIndex].x;
                int point1y = rangeInfo.pos[vIndex].y;
                int point2x = rangeInfo.pos[i - 1].x;
                int point2y = rangeInfo.pos[i - 1].y;
                float point = (point1x * point2y - point1y * point2x) / 2000f;
                pC += point;
                // The extra 1000 in point cancels against the same factor in pC, so after dividing
                // by pC the centroid is back in thousandths.
                cX += point * (point1x + point2x) / 3f;
                cY += point * (point1y + point2y) / 3f;
            }

            // A polygon of zero area makes pC 0, so the centroid is not finite; rangeInfo.pos
            // needs at least three points that enclose some area.
            cX /= pC;
            cY /= pC;

            abBox.polCenterPosX = cX;
            abBox.polCenterPosY = cY;
            abBox.centerPosX = abBox.minX + abBox.width * 0.5f;
            abBox.centerPosY = abBox.minY + abBox.height * 0.5f;

            int posX = 0, posY = 0;
            // This loop covers all n edges, wrapping the closing edge back to the first point by
            // modulo.
            for (int i = 1; i <= rangeInfo.pos.Length; i++)
            {
                int point1x = posX + rangeInfo.pos[i - 1].x, point1y = posY + rangeInfo.pos[i - 1].y;
                int point2x = posX + rangeInfo.pos[i % rangeInfo.pos.Length].x, point2y = posY + rangeInfo.pos[i % rangeInfo.pos.Length].y;
                // pos is three slots per edge minus one, so pos+1 to pos+3 are 0,1,2 for i=1 and
                // 3,4,5 for i=2. Each edge gets its own three vertices, and none are shared.
                // Inside this loop this local pos hides the inherited pos.
                int pos = ((i - 1) * 3) - 1;

                // Each triangle runs from p[i-1] to p[i] and then to the centroid. A point's y
                // maps to world z and is scaled by 0.001, so (2000,0) becomes (2,0,0).
                vert[pos + 1] = new Vector3(point1x * 0.001f, 0, point1y * 0.001f);
                vert[pos + 2] = new Vector3(point2x * 0.001f, 0, point2y * 0.001f);
                vert[pos + 3] = new Vector3((posX + abBox.polCenterPosX) * 0.001f, 0, (posY + abBox.polCenterPosY) * 0.001f);

                // Each UV is the point's fraction across the bounding box: in the square above,
                // (2000,0) maps to (1,0) and the centroid to (0.5,0.5).
                uv[pos + 1] = new Vector2((float)(Math.Abs(abBox.minX - point1x) / abBox.width), (float)(Math.Abs(abBox.minY - point1y) / abBox.height));
                uv[pos + 2] = new Vector2((float)(Math.Abs(abBox.minX - point2x) / abBox.width), (float)(Math.Abs(abBox.minY - point2y) / abBox.height));
                uv[pos + 3] = new Vector2((float)(Math.Abs(abBox.minX - abBox.polCenterPosX) / abBox.width), (float)(Math.Abs(abBox.minY - abBox.polCenterPosY) / abBox.height));

                // The indices point at this triangle's own three vertices.
                triangle[pos + 1] = pos + 1;
                triangle[pos + 2] = pos + 2;
                triangle[pos + 3] = pos + 3;
            }
            meshFilter.mesh = new Mesh
            {
                vertices = vert,
                triangles = triangle,
                uv = uv,
            };
            // Normals are recalculated because the new mesh is built without them.
            meshFilter.mesh.RecalculateNormals();
        }

        protected override void OnRangeInfo()
        {

        }

        protected override void OnTransform()
        {
            if (rangeInfo.offset != 0)
            {
                Vector3 direction = new Vector3(dir.x, 0, dir.z);
                direction *= rangeInfo.offset * 0.001f;
                this.transform.SetLocalPosition(pos.x + direction.x, pos.y, pos.z + direction.z);
            }
            else
            {
                this.transform.SetLocalPosition(pos.x, pos.y, pos.z);
            }
            // A dir of 1 faces dir; otherwise the local rotation resets to zero.
            if (rangeInfo.dir == 1)
            {
                transform.forward = dir;
            }
            else
            {
                transform.SetLocalEulerAngles(0, 0, 0);
            }
        }

        protected override string OnGetTag(global::Game.BussinessData.CompositeRangeInfo rangeInfo)
        {
            return string.Format("polygon_{0}_{1}", rangeInfo.tex, rangeInfo.pos);
        }


        private class AabbBox
        {
            //包围盒宽度
            public float width;
            //包围盒高度
            public float height;
            //多边形中心坐标
            public float polCenterPosX;
            public float polCenterPosY;

            //包围盒中心坐标
            public float centerPosX;
            public float centerPosY;

            public float minX = -1;
            public float maxX = -1;
            public float minY = -1;
            public float maxY = -1;
        }
    }
}
