/*
 * Builds and caches meshes with one triangle per pixel of a width-by-height grid, each placed at
 * its pixel's clip-space position and split so no mesh exceeds 21666 triangles. GetMeshes returns
 * the static cache while the pixel count is unchanged, otherwise destroys it and rebuilds.
 */
using UnityEngine;

namespace UnityStandardAssets.ImageEffects {
	class Triangles {
		static Mesh[] meshes = null;
		static int currentTris = 0;

		static bool HasMeshes() {
			if (meshes == null)
				return false;
			for (int i = 0; i < meshes.Length; i++) {
				if (null == meshes[i])
					return false;
			}
			return true;
		}

		static void Cleanup() {
			if (meshes == null)
				return;
			for (int i = 0; i < meshes.Length; i++) {
				if (null != meshes[i]) {
					Object.DestroyImmediate(meshes[i]);
					meshes[i] = null;
				}
			}
			meshes = null;
		}

		static Mesh[] GetMeshes(int totalWidth, int totalHeight) {
			// The cache is matched only on width times height, not on each dimension.
			if (HasMeshes() && currentTris == totalWidth * totalHeight)
				return meshes;
			// The meshes of the old size are destroyed before the new ones are built.
			Cleanup();

			// 21666 triangles give 64998 vertices, under the 65535 reachable by 16-bit mesh
			// indices.
			int maxTrisPerObject = 21666;
			int totalTris = totalHeight * totalWidth;
			currentTris = totalTris;

			// Example: 320x240 gives 76800 triangles, ceil(3.54) = 4 meshes; the loop fills three
			// with 21666 and the last with 11802.
			int meshCount = Mathf.CeilToInt((1.0f*totalTris) / (1.0f*maxTrisPerObject));
			meshes = new Mesh[meshCount];

				int offset = 0;
				int index = 0;
				for (offset = 0; offset < totalTris; offset += maxTrisPerObject) {
					int tris = Mathf.FloorToInt(Mathf.Clamp((totalTris - offset), 0, maxTrisPerObject));
					meshes[index] = GetMesh(tris, offset, totalWidth, totalHeight);
					index++;
				}
			
			return meshes;
	
		}

		static Mesh GetMesh(int triCount, int triOffset, int totalWidth, int totalHeight) {
			Mesh m = new Mesh();
			m.hideFlags = HideFlags.DontSave;

			Vector3[] vertices = new Vector3[triCount * 3];

			Vector2[] uv = new Vector2[triCount * 3];
			Vector2[] uv1 = new Vector2[triCount * 3];

			int[] triangles = new int[triCount * 3];
			for (int i = 0; i < triCount; ++i) {
				int i3 = i * 3;
				int index = triOffset + i;

				// Example: width 4, height 2, index 5 gives x = 1/4 = 0.25 and y = 1/2 = 0.5, so
				// basePos is (-0.5, 0, 1).
				float x = (Mathf.Floor(index % totalWidth))/totalWidth;
				float y = (Mathf.Floor(index / totalWidth))/totalHeight;


				// position the triangle so it covers one pixel.
				Vector3 basePos = new Vector3(x * 2 - 1, (y) * 2 - 1, 1);

				vertices[i3 + 0] = basePos;
				vertices[i3 + 1] = basePos;
				vertices[i3 + 2] = basePos;

				// need UVs to tell the shader what the "base" pixel is.
				uv[i3 + 0] = new Vector2(0, 0);
				uv[i3 + 1] = new Vector2(1.0f, 0);
				uv[i3 + 2] = new Vector2(0, 1.0f);

				uv1[i3 + 0] = new Vector2(x,y);
				uv1[i3 + 1] = new Vector2(x,y);
				uv1[i3 + 2] = new Vector2(x,y);


				triangles[i3 + 0] = i3;
				triangles[i3 + 1] = i3 + 1;
				triangles[i3 + 2] = i3 + 2;
			}
			m.vertices = vertices;
			m.triangles = triangles;
			m.uv = uv;
			m.uv2 = uv1;
			return m;
		}
	}
}
