// Stand-in for UnityEngine.Matrix4x4 (Unity engine API): a real 4x4 transform matrix (fields mRowColumn, column vectors).
using System;
using System.Globalization;

namespace UnityEngine
{
	public struct Matrix4x4 : IEquatable<Matrix4x4>
	{
		public float m00;
		public float m10;
		public float m20;
		public float m30;
		public float m01;
		public float m11;
		public float m21;
		public float m31;
		public float m02;
		public float m12;
		public float m22;
		public float m32;
		public float m03;
		public float m13;
		public float m23;
		public float m33;

		/// <summary>A matrix from its four columns.</summary>
		public Matrix4x4(Vector4 column0, Vector4 column1, Vector4 column2, Vector4 column3)
		{
			m00 = column0.x; m01 = column1.x; m02 = column2.x; m03 = column3.x;
			m10 = column0.y; m11 = column1.y; m12 = column2.y; m13 = column3.y;
			m20 = column0.z; m21 = column1.z; m22 = column2.z; m23 = column3.z;
			m30 = column0.w; m31 = column1.w; m32 = column2.w; m33 = column3.w;
		}

		public static Matrix4x4 zero
		{
			get { return new Matrix4x4(); }
		}

		public static Matrix4x4 identity
		{
			get
			{
				Matrix4x4 m = new Matrix4x4();
				m.m00 = 1f;
				m.m11 = 1f;
				m.m22 = 1f;
				m.m33 = 1f;
				return m;
			}
		}

		public float this[int row, int column]
		{
			get { return this[row + column * 4]; }
			set { this[row + column * 4] = value; }
		}

		/// <summary>The element at index, counted down the columns (index = row + column * 4).</summary>
		public float this[int index]
		{
			get
			{
				switch (index)
				{
					case 0: return m00;
					case 1: return m10;
					case 2: return m20;
					case 3: return m30;
					case 4: return m01;
					case 5: return m11;
					case 6: return m21;
					case 7: return m31;
					case 8: return m02;
					case 9: return m12;
					case 10: return m22;
					case 11: return m32;
					case 12: return m03;
					case 13: return m13;
					case 14: return m23;
					case 15: return m33;
					default: throw new IndexOutOfRangeException("Invalid matrix index!");
				}
			}
			set
			{
				switch (index)
				{
					case 0: m00 = value; break;
					case 1: m10 = value; break;
					case 2: m20 = value; break;
					case 3: m30 = value; break;
					case 4: m01 = value; break;
					case 5: m11 = value; break;
					case 6: m21 = value; break;
					case 7: m31 = value; break;
					case 8: m02 = value; break;
					case 9: m12 = value; break;
					case 10: m22 = value; break;
					case 11: m32 = value; break;
					case 12: m03 = value; break;
					case 13: m13 = value; break;
					case 14: m23 = value; break;
					case 15: m33 = value; break;
					default: throw new IndexOutOfRangeException("Invalid matrix index!");
				}
			}
		}

		public Vector4 GetColumn(int index)
		{
			return new Vector4(this[0, index], this[1, index], this[2, index], this[3, index]);
		}

		public Vector4 GetRow(int index)
		{
			return new Vector4(this[index, 0], this[index, 1], this[index, 2], this[index, 3]);
		}

		public void SetColumn(int index, Vector4 column)
		{
			this[0, index] = column.x;
			this[1, index] = column.y;
			this[2, index] = column.z;
			this[3, index] = column.w;
		}

		public void SetRow(int index, Vector4 row)
		{
			this[index, 0] = row.x;
			this[index, 1] = row.y;
			this[index, 2] = row.z;
			this[index, 3] = row.w;
		}

		/// <summary>The translation part (the last column).</summary>
		public Vector3 GetPosition()
		{
			return new Vector3(m03, m13, m23);
		}

		/// <summary>The rotation of the 3x3 part, its scale taken out.</summary>
		public Quaternion rotation
		{
			get
			{
				Vector3 r = new Vector3(m00, m10, m20);
				Vector3 u = new Vector3(m01, m11, m21);
				Vector3 f = new Vector3(m02, m12, m22);
				if (determinant < 0f)
				{
					r = -r;
				}
				r = r.normalized;
				f = Vector3.Cross(r, u).normalized;
				u = Vector3.Cross(f, r);
				if (r.sqrMagnitude == 0f || f.sqrMagnitude == 0f)
				{
					return Quaternion.identity;
				}
				return Quaternion.FromBasis(r, u, f);
			}
		}

		/// <summary>The lengths of the three axes (x negated when the matrix mirrors).</summary>
		public Vector3 lossyScale
		{
			get
			{
				float sx = new Vector3(m00, m10, m20).magnitude;
				float sy = new Vector3(m01, m11, m21).magnitude;
				float sz = new Vector3(m02, m12, m22).magnitude;
				if (determinant < 0f)
				{
					sx = -sx;
				}
				return new Vector3(sx, sy, sz);
			}
		}

		public float determinant
		{
			get
			{
				double[] m = ToArray(this);
				double b00 = m[0] * m[5] - m[1] * m[4];
				double b01 = m[0] * m[6] - m[2] * m[4];
				double b02 = m[0] * m[7] - m[3] * m[4];
				double b03 = m[1] * m[6] - m[2] * m[5];
				double b04 = m[1] * m[7] - m[3] * m[5];
				double b05 = m[2] * m[7] - m[3] * m[6];
				double b06 = m[8] * m[13] - m[9] * m[12];
				double b07 = m[8] * m[14] - m[10] * m[12];
				double b08 = m[8] * m[15] - m[11] * m[12];
				double b09 = m[9] * m[14] - m[10] * m[13];
				double b10 = m[9] * m[15] - m[11] * m[13];
				double b11 = m[10] * m[15] - m[11] * m[14];
				return (float)(b00 * b11 - b01 * b10 + b02 * b09 + b03 * b08 - b04 * b07 + b05 * b06);
			}
		}

		/// <summary>The inverse matrix, or zero when the matrix cannot be inverted.</summary>
		public Matrix4x4 inverse
		{
			get { return Inverse(this); }
		}

		public Matrix4x4 transpose
		{
			get { return Transpose(this); }
		}

		public static Matrix4x4 Transpose(Matrix4x4 m)
		{
			Matrix4x4 t = new Matrix4x4();
			for (int row = 0; row < 4; row++)
			{
				for (int column = 0; column < 4; column++)
				{
					t[row, column] = m[column, row];
				}
			}
			return t;
		}

		public static Matrix4x4 Inverse(Matrix4x4 matrix)
		{
			// Rows of the matrix, laid out row by row: a[r * 4 + c].
			double[] a = ToArray(matrix);
			double b00 = a[0] * a[5] - a[1] * a[4];
			double b01 = a[0] * a[6] - a[2] * a[4];
			double b02 = a[0] * a[7] - a[3] * a[4];
			double b03 = a[1] * a[6] - a[2] * a[5];
			double b04 = a[1] * a[7] - a[3] * a[5];
			double b05 = a[2] * a[7] - a[3] * a[6];
			double b06 = a[8] * a[13] - a[9] * a[12];
			double b07 = a[8] * a[14] - a[10] * a[12];
			double b08 = a[8] * a[15] - a[11] * a[12];
			double b09 = a[9] * a[14] - a[10] * a[13];
			double b10 = a[9] * a[15] - a[11] * a[13];
			double b11 = a[10] * a[15] - a[11] * a[14];
			double det = b00 * b11 - b01 * b10 + b02 * b09 + b03 * b08 - b04 * b07 + b05 * b06;
			if (det == 0.0 || double.IsNaN(det))
			{
				return zero;
			}
			double inv = 1.0 / det;
			double[] o = new double[16];
			o[0] = (a[5] * b11 - a[6] * b10 + a[7] * b09) * inv;
			o[1] = (-a[1] * b11 + a[2] * b10 - a[3] * b09) * inv;
			o[2] = (a[13] * b05 - a[14] * b04 + a[15] * b03) * inv;
			o[3] = (-a[9] * b05 + a[10] * b04 - a[11] * b03) * inv;
			o[4] = (-a[4] * b11 + a[6] * b08 - a[7] * b07) * inv;
			o[5] = (a[0] * b11 - a[2] * b08 + a[3] * b07) * inv;
			o[6] = (-a[12] * b05 + a[14] * b02 - a[15] * b01) * inv;
			o[7] = (a[8] * b05 - a[10] * b02 + a[11] * b01) * inv;
			o[8] = (a[4] * b10 - a[5] * b08 + a[7] * b06) * inv;
			o[9] = (-a[0] * b10 + a[1] * b08 - a[3] * b06) * inv;
			o[10] = (a[12] * b04 - a[13] * b02 + a[15] * b00) * inv;
			o[11] = (-a[8] * b04 + a[9] * b02 - a[11] * b00) * inv;
			o[12] = (-a[4] * b09 + a[5] * b07 - a[6] * b06) * inv;
			o[13] = (a[0] * b09 - a[1] * b07 + a[2] * b06) * inv;
			o[14] = (-a[12] * b03 + a[13] * b01 - a[14] * b00) * inv;
			o[15] = (a[8] * b03 - a[9] * b01 + a[10] * b00) * inv;
			return FromArray(o);
		}

		/// <summary>Translation, then rotation, then scale: m * p = pos + q * (s * p).</summary>
		public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
		{
			Vector3 right = q * new Vector3(s.x, 0f, 0f);
			Vector3 up = q * new Vector3(0f, s.y, 0f);
			Vector3 forward = q * new Vector3(0f, 0f, s.z);
			Matrix4x4 m = new Matrix4x4();
			m.m00 = right.x; m.m01 = up.x; m.m02 = forward.x; m.m03 = pos.x;
			m.m10 = right.y; m.m11 = up.y; m.m12 = forward.y; m.m13 = pos.y;
			m.m20 = right.z; m.m21 = up.z; m.m22 = forward.z; m.m23 = pos.z;
			m.m33 = 1f;
			return m;
		}

		public void SetTRS(Vector3 pos, Quaternion q, Vector3 s)
		{
			this = TRS(pos, q, s);
		}

		public static Matrix4x4 Translate(Vector3 vector)
		{
			return TRS(vector, Quaternion.identity, Vector3.one);
		}

		public static Matrix4x4 Rotate(Quaternion q)
		{
			return TRS(Vector3.zero, q, Vector3.one);
		}

		public static Matrix4x4 Scale(Vector3 vector)
		{
			return TRS(Vector3.zero, Quaternion.identity, vector);
		}

		/// <summary>Transforms a position, with the projective divide.</summary>
		public Vector3 MultiplyPoint(Vector3 point)
		{
			float x = m00 * point.x + m01 * point.y + m02 * point.z + m03;
			float y = m10 * point.x + m11 * point.y + m12 * point.z + m13;
			float z = m20 * point.x + m21 * point.y + m22 * point.z + m23;
			float w = m30 * point.x + m31 * point.y + m32 * point.z + m33;
			w = 1f / w;
			return new Vector3(x * w, y * w, z * w);
		}

		/// <summary>Transforms a position by an affine matrix (the last row is ignored).</summary>
		public Vector3 MultiplyPoint3x4(Vector3 point)
		{
			return new Vector3(
				m00 * point.x + m01 * point.y + m02 * point.z + m03,
				m10 * point.x + m11 * point.y + m12 * point.z + m13,
				m20 * point.x + m21 * point.y + m22 * point.z + m23);
		}

		/// <summary>Transforms a direction: no translation.</summary>
		public Vector3 MultiplyVector(Vector3 vector)
		{
			return new Vector3(
				m00 * vector.x + m01 * vector.y + m02 * vector.z,
				m10 * vector.x + m11 * vector.y + m12 * vector.z,
				m20 * vector.x + m21 * vector.y + m22 * vector.z);
		}

		public static Matrix4x4 operator *(Matrix4x4 lhs, Matrix4x4 rhs)
		{
			Matrix4x4 res = new Matrix4x4();
			for (int row = 0; row < 4; row++)
			{
				for (int column = 0; column < 4; column++)
				{
					float sum = 0f;
					for (int k = 0; k < 4; k++)
					{
						sum += lhs[row, k] * rhs[k, column];
					}
					res[row, column] = sum;
				}
			}
			return res;
		}

		public static Vector4 operator *(Matrix4x4 lhs, Vector4 vector)
		{
			return new Vector4(
				lhs.m00 * vector.x + lhs.m01 * vector.y + lhs.m02 * vector.z + lhs.m03 * vector.w,
				lhs.m10 * vector.x + lhs.m11 * vector.y + lhs.m12 * vector.z + lhs.m13 * vector.w,
				lhs.m20 * vector.x + lhs.m21 * vector.y + lhs.m22 * vector.z + lhs.m23 * vector.w,
				lhs.m30 * vector.x + lhs.m31 * vector.y + lhs.m32 * vector.z + lhs.m33 * vector.w);
		}

		public static bool operator ==(Matrix4x4 lhs, Matrix4x4 rhs)
		{
			return lhs.GetColumn(0) == rhs.GetColumn(0)
				&& lhs.GetColumn(1) == rhs.GetColumn(1)
				&& lhs.GetColumn(2) == rhs.GetColumn(2)
				&& lhs.GetColumn(3) == rhs.GetColumn(3);
		}

		public static bool operator !=(Matrix4x4 lhs, Matrix4x4 rhs)
		{
			return !(lhs == rhs);
		}

		private static double[] ToArray(Matrix4x4 m)
		{
			double[] a = new double[16];
			for (int row = 0; row < 4; row++)
			{
				for (int column = 0; column < 4; column++)
				{
					a[row * 4 + column] = m[row, column];
				}
			}
			return a;
		}

		private static Matrix4x4 FromArray(double[] a)
		{
			Matrix4x4 m = new Matrix4x4();
			for (int row = 0; row < 4; row++)
			{
				for (int column = 0; column < 4; column++)
				{
					m[row, column] = (float)a[row * 4 + column];
				}
			}
			return m;
		}

		public override bool Equals(object other)
		{
			return other is Matrix4x4 && Equals((Matrix4x4)other);
		}

		public bool Equals(Matrix4x4 other)
		{
			return GetColumn(0).Equals(other.GetColumn(0))
				&& GetColumn(1).Equals(other.GetColumn(1))
				&& GetColumn(2).Equals(other.GetColumn(2))
				&& GetColumn(3).Equals(other.GetColumn(3));
		}

		public override int GetHashCode()
		{
			return GetColumn(0).GetHashCode() ^ (GetColumn(1).GetHashCode() << 2) ^ (GetColumn(2).GetHashCode() >> 2) ^ (GetColumn(3).GetHashCode() >> 1);
		}

		public override string ToString()
		{
			return ToString("F5");
		}

		public string ToString(string format)
		{
			CultureInfo c = CultureInfo.InvariantCulture;
			string s = "";
			for (int row = 0; row < 4; row++)
			{
				s += this[row, 0].ToString(format, c) + "\t" + this[row, 1].ToString(format, c) + "\t"
					+ this[row, 2].ToString(format, c) + "\t" + this[row, 3].ToString(format, c) + "\n";
			}
			return s;
		}
	}
}
