// Stand-in of the Auto Texture Tiling asset's DynamicTextureTiling: the members src/ calls, written from those callers.
using System;
using UnityEngine;

namespace AutoTiling
{
	// The tiling that follows its object: after every frame in which the mesh, the object's
	// scale or a tiling setting changed, the unwrap is applied again (DrawLine76 sets the scales
	// and material indices right after adding it, and replaces wall meshes as walls move).
	public class DynamicTextureTiling : AutoTextureTiling
	{
		[NonSerialized] Mesh m_AppliedMesh;
		[NonSerialized] int m_AppliedSignature;

		protected override void Start()
		{
			// LateUpdate applies it once the frame's settings are in.
		}

		void LateUpdate()
		{
			MeshFilter mf = meshFilter;
			if (mf == null || mf.sharedMesh == null)
				return;
			int sig = Signature(mf.sharedMesh);
			if (mf.sharedMesh == m_AppliedMesh && sig == m_AppliedSignature)
				return;
			UpdateUnwrap();
		}

		internal override void OnUnwrapApplied(Mesh mesh)
		{
			m_AppliedMesh = mesh;
			m_AppliedSignature = Signature(mesh);
		}

		int Signature(Mesh mesh)
		{
			HashCode h = new HashCode();
			h.Add(mesh.vertexCount);
			foreach (Vector3 v in mesh.vertices)
			{
				h.Add(v.x); h.Add(v.y); h.Add(v.z);
			}
			h.Add(transform.lossyScale.x); h.Add(transform.lossyScale.y); h.Add(transform.lossyScale.z);
			h.Add(unwrapMethod); h.Add(faceUnwrappingNormalTolerance); h.Add(useUnifiedScaling);
			h.Add(topScale.x); h.Add(topScale.y); h.Add(bottomScale.x); h.Add(bottomScale.y);
			h.Add(backScale.x); h.Add(backScale.y); h.Add(frontScale.x); h.Add(frontScale.y);
			h.Add(rightScale.x); h.Add(rightScale.y); h.Add(leftScale.x); h.Add(leftScale.y);
			h.Add(topOffset.x); h.Add(topOffset.y); h.Add(bottomOffset.x); h.Add(bottomOffset.y);
			h.Add(backOffset.x); h.Add(backOffset.y); h.Add(frontOffset.x); h.Add(frontOffset.y);
			h.Add(rightOffset.x); h.Add(rightOffset.y); h.Add(leftOffset.x); h.Add(leftOffset.y);
			h.Add(topRotation); h.Add(bottomRotation); h.Add(backRotation); h.Add(frontRotation); h.Add(rightRotation); h.Add(leftRotation);
			h.Add(topMaterialIndex); h.Add(bottomMaterialIndex); h.Add(backMaterialIndex);
			h.Add(frontMaterialIndex); h.Add(rightMaterialIndex); h.Add(leftMaterialIndex);
			if (unwrapMethod == UnwrapType.FaceDependent)
			{
				FaceUnwrapData[] faces = faceUnwrapData;
				if (faces != null)
				{
					foreach (FaceUnwrapData f in faces)
					{
						h.Add(f.uvScale.x); h.Add(f.uvScale.y); h.Add(f.uvOffset.x); h.Add(f.uvOffset.y);
						h.Add(f.uvRotation); h.Add(f.materialIndex);
					}
				}
			}
			return h.ToHashCode();
		}
	}
}
