// Stand-in for UnityEngine's Mesh, MeshFilter, CombineInstance, Matrix4x4 and Transform.localToWorldMatrix:
// a combined mesh keeps the meshes and world matrices it was made from; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Mesh : Object
	{
		readonly List<CombineInstance> parts = new List<CombineInstance>();
		/// <summary>Stand-in only: the instances this mesh was combined from.</summary>
		public IReadOnlyList<CombineInstance> combined => parts;
		/// <summary>Replaces the mesh with the given ones; empty entries are left out.</summary>
		public void CombineMeshes(CombineInstance[] combine)
		{
			parts.Clear();
			foreach (CombineInstance c in combine) if (c.mesh != null) parts.Add(c);
		}
	}

	public class MeshFilter : Component
	{
		public Mesh mesh { get; set; }
		public Mesh sharedMesh => mesh;
	}

	public struct CombineInstance
	{
		public Mesh mesh { get; set; }
		public Matrix4x4 transform { get; set; }
	}

	/// <summary>Row-major fields mRC; points are column vectors (translation in m03, m13, m23).</summary>
	public struct Matrix4x4
	{
		public float m00, m01, m02, m03, m10, m11, m12, m13, m20, m21, m22, m23, m30, m31, m32, m33;

		float[] Values() => new[] { m00, m01, m02, m03, m10, m11, m12, m13, m20, m21, m22, m23, m30, m31, m32, m33 };
		static Matrix4x4 Of(float[] v) => new Matrix4x4
		{
			m00 = v[0], m01 = v[1], m02 = v[2], m03 = v[3], m10 = v[4], m11 = v[5], m12 = v[6], m13 = v[7],
			m20 = v[8], m21 = v[9], m22 = v[10], m23 = v[11], m30 = v[12], m31 = v[13], m32 = v[14], m33 = v[15],
		};

		/// <summary>Translation, rotation and scale: a point is scaled, then rotated, then moved.</summary>
		public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
		{
			float x = q.x, y = q.y, z = q.z, w = q.w;
			return Of(new[]
			{
				(1 - 2 * (y * y + z * z)) * s.x, 2 * (x * y - w * z) * s.y, 2 * (x * z + w * y) * s.z, pos.x,
				2 * (x * y + w * z) * s.x, (1 - 2 * (x * x + z * z)) * s.y, 2 * (y * z - w * x) * s.z, pos.y,
				2 * (x * z - w * y) * s.x, 2 * (y * z + w * x) * s.y, (1 - 2 * (x * x + y * y)) * s.z, pos.z,
				0, 0, 0, 1,
			});
		}

		public static Matrix4x4 operator *(Matrix4x4 a, Matrix4x4 b)
		{
			float[] l = a.Values(), r = b.Values(), p = new float[16];
			for (int i = 0; i < 4; i++)
				for (int j = 0; j < 4; j++)
					for (int k = 0; k < 4; k++) p[i * 4 + j] += l[i * 4 + k] * r[k * 4 + j];
			return Of(p);
		}
	}

	public partial class Transform
	{
		public Matrix4x4 localToWorldMatrix
		{
			get
			{
				Matrix4x4 local = Matrix4x4.TRS(localPosition, localRotation, localScale);
				return parentT == null ? local : parentT.localToWorldMatrix * local;
			}
		}
	}
}
