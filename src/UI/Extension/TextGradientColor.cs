/*
 * Recolors the glyph quads of a UI Text with a Gradient each time the Text rebuilds its mesh.
 * ModifyMesh reads the mesh as a triangle stream of six vertices per quad, clears it, and for each
 * quad takes two opposite edges chosen by isVertical. It then walks the gradient's color keys. The
 * first key colors the starting edge; each middle key cuts the quad at key.time with interpolated
 * vertices and emits the strip up to the cut; the last key colors the far edge and emits the rest.
 * Colors replace the vertex color or are multiplied into it, depending on isMultiplyTextColor, and
 * triangles are then rebuilt over the new vertices in groups of three.
 */
namespace UI.Extension
{
	using System;
	using System.Collections.Generic;
	using UnityEngine;
	using UnityEngine.UI;
	
	
	/// <summary>
	/// 文字进行变色效果
	/// 这个脚本实现了最简单的文本变色效果。
	/// 功能
	/// # 可以选择横向或者纵向的过渡效果
	/// # 可以设置变色的数量
	/// # 可以在变色时与Text自身颜色进行正片叠底
	/// 注意
	/// # 透明度对变色没有影响
	/// # 变色时会乘以Text原本的颜色，效果会比较柔和。否则会根据设置的颜色比例进行变色，色彩更加鲜艳，更加梦幻。
	/// # 当前不支持2017.2新加入的几种效果：间断，补间平滑，普通的（沿曲线平移）
	/// </summary>
	[RequireComponent(typeof(Text))]
	[AddComponentMenu("UI/字体进行渐变", 777)]
	public class TextGradientColor : BaseMeshEffect
	{
		/// <summary>
		/// 渐变色
		/// </summary>
		public Gradient gradientColor = new Gradient();
		/// <summary>
		/// 是否是纵向渐变
		/// </summary>
		public bool isVertical = true;
		/// <summary>
		/// 是否要跟原本颜色进行正片叠底
		/// </summary>
		public bool isMultiplyTextColor = false;

		/// <summary>
		/// 不允许创建这个类的实例
		/// </summary>
		protected TextGradientColor() { }

		/// <summary>
		/// Called by the UI system when the Text's mesh is rebuilt; while the component is
		/// inactive, the generated mesh is left untouched.
		/// </summary>
		public override void ModifyMesh(VertexHelper helper)
		{
			if(!IsActive())
				return;

			DrawTextColor(helper);
		}

		/// <summary>
		/// 将文字顶点的颜色
		/// </summary>
		/// <param name="vertex">文字的单个顶点数据</param>
		/// <param name="newColor">要跟原本颜色进行正片叠底的新颜色</param>
		/// <returns>处理后的文字顶点数据</returns>
		private UIVertex MultiplyColor(ref UIVertex vertex,Color newColor)
		{
			// Changes the vertex through ref and also returns it; the callers here rely only on
			// the ref change.
			if(isMultiplyTextColor)
			{
				vertex.color = MultiplyColor(vertex.color, newColor);
			}
			else
			{
				vertex.color = newColor;
			}
			return vertex;
		}

		/// <summary>
		/// 将颜色正片叠底
		/// </summary>
		/// <param name="a">颜色A</param>
		/// <param name="b">颜色B</param>
		/// <returns>正片叠底结果</returns>
		public static Color32 MultiplyColor32(Color32 a, Color32 b)
		{
			// Each channel is multiplied in 0 to 255 bytes and shifted right by 8; for example,
			// 128 × 255 = 32640, which gives 127.
			a.r = (byte)(a.r * b.r >> 8);
			a.g = (byte)(a.g * b.g >> 8);
			a.b = (byte)(a.b * b.b >> 8);
			a.a = (byte)(a.a * b.a >> 8);
			return a;
		}

		/// <summary>
		/// 插值两个顶点
		/// </summary>
		/// <param name="start">起始顶点</param>
		/// <param name="end">结束顶点</param>
		/// <param name="t">比例（0-1）</param>
		/// <returns>两个顶点渐变的过渡顶点</returns>
		private UIVertex Lerp(UIVertex start, UIVertex end, float t)
		{
			// Position, normal, tangent and both UV sets are interpolated together, so the new
			// vertex lies on the edge and keeps matching texture coordinates. Its color is the
			// gradient at t, multiplied by the blend of the two original colors when
			// isMultiplyTextColor is set.
			UIVertex vertex;
			vertex = new UIVertex();
			vertex.normal = Vector3.Lerp(start.normal, end.normal, t);
			vertex.position = Vector3.Lerp(start.position, end.position, t);
			vertex.tangent = Vector4.Lerp(start.tangent, end.tangent, t);

			vertex.uv0 = Vector2.Lerp(start.uv0, end.uv0, t);
			vertex.uv1 = Vector2.Lerp(start.uv1, end.uv1, t);

			vertex.color = gradientColor.Evaluate(t);
			if(isMultiplyTextColor)
            {
				Color c = Color.Lerp(start.color,end.color, t);
				vertex.color = MultiplyColor(c,gradientColor.Evaluate(t));
			}
			else
			{
				vertex.color = gradientColor.Evaluate(t);
			}
			

			return vertex;
		}

		/// <summary>
		/// 设置文字顶点的颜色
		/// </summary>
		/// <param name="vertex">文字的单个顶点数据</param>
		/// <param name="newColor">要跟原本颜色进行正片叠底的新颜色</param>
		/// <returns>处理后的文字顶点数据</returns>
		private UIVertex ApplyVertexColor(ref UIVertex vertex, Color newColor)
		{
			// Same as MultiplyColor(ref UIVertex, Color): replace the color, or multiply into it
			// when isMultiplyTextColor is set.
			if (isMultiplyTextColor)
			{
				vertex.color = MultiplyColor(vertex.color, newColor);
			}
			else
			{
				vertex.color = newColor;
			}
			return vertex;
		}

		/// <summary>
		/// 将颜色正片叠底
		/// Unity中的Color是从0到1颜色，相乘后更加昏暗了
		/// 这里必须从0-255范围内进行正片叠底
		/// </summary>
		/// <param name="a">颜色A</param>
		/// <param name="b">颜色B</param>
		/// <returns>正片叠底结果</returns>
		public static Color32 MultiplyColor(Color32 a, Color32 b)
		{
			// The parameters are Color32, so a Color argument is converted to 0 to 255 bytes
			// before the multiply.
			a.r = (byte)(a.r * b.r >> 8);
            a.g = (byte)(a.g * b.g >> 8);
            a.b = (byte)(a.b * b.b >> 8);
            a.a = (byte)(a.a * b.a >> 8);
            return a;
		}

		/// <summary>
		/// Same as ModifyMesh.
		/// </summary>
		public void ModifyMeshColor(VertexHelper helper)
		{
			if (!IsActive())
				return;

			DrawTextColor(helper);
		}

		/// <summary>
		/// 设置文字的顶点颜色
		/// </summary>
		/// <param name="helper">文本的图像网格</param>
		private void DrawGradientVertices(VertexHelper helper)
		{
			// Builds the same strips as DrawTextColor, emitting (keys − 1) × 6 vertices per glyph,
			// for example 12 for three keys.
			List<UIVertex> vertexList = new List<UIVertex>(helper.currentVertCount);
			helper.GetUIVertexStream(vertexList);
			helper.Clear();

			int step = 6;
			int index = 0;
			while (index < vertexList.Count)
			{
				UIVertex v0;

				UIVertex v1;

				UIVertex v2;

				UIVertex v3;
				if (isVertical)
				{
					v0 = vertexList[index];
					v1 = vertexList[index + 1];

					v2 = vertexList[index + 4];
					v3 = vertexList[index + 3];
				}
				else
				{
					v0 = vertexList[index];

					v1 = vertexList[index + 4];

					v2 = vertexList[index + 1];
					v3 = vertexList[index + 2];
				}

				for (int k = 0; k < this.gradientColor.colorKeys.Length; k++)
				{
					GradientColorKey key = this.gradientColor.colorKeys[k];
					if (k == 0)
					{
						MultiplyColor(ref v0, key.color);
						MultiplyColor(ref v1, key.color);
					}
					else if (k == (this.gradientColor.colorKeys.Length - 1))
					{
						MultiplyColor(ref v2, key.color);
						MultiplyColor(ref v3, key.color);
						helper.AddVert(v0);
						helper.AddVert(v1);
						helper.AddVert(v3);
						helper.AddVert(v3);
						helper.AddVert(v2);
						helper.AddVert(v0);
					}
					else
					{
						UIVertex mid1 = this.Lerp(v1, v3, key.time);
						helper.AddVert(v0);
						helper.AddVert(v1);
						helper.AddVert(mid1);
						UIVertex mid0 = this.Lerp(v0, v2, key.time);
						helper.AddVert(mid1);
						helper.AddVert(mid0);
						helper.AddVert(v0);
						v0 = mid0;
						v1 = mid1;
					}
				}
				index += step;
			}
			int vertsPerChar = (this.gradientColor.colorKeys.Length - 1) * (2 * 3);
			int start = 0;
			while (start < helper.currentVertCount)
			{
				for (int j = 0; j < vertsPerChar; j += 3)
				{
					helper.AddTriangle(start + j, (start + j) + 1, (start + j) + 2);
				}
				start += vertsPerChar;
			}
		}

		/// <summary>
		/// 插值两个顶点
		/// </summary>
		/// <param name="start">起始顶点</param>
		/// <param name="end">结束顶点</param>
		/// <param name="t">比例（0-1）</param>
		/// <returns>两个顶点渐变的过渡顶点</returns>
		private UIVertex LerpVertex(UIVertex start, UIVertex end, float t)
		{
			UIVertex vertex = new UIVertex();
			vertex.normal = Vector3.Lerp(start.normal, end.normal, t);
			vertex.position = Vector3.Lerp(start.position, end.position, t);
			vertex.tangent = Vector4.Lerp(start.tangent, end.tangent, t);

			vertex.uv0 = Vector2.Lerp(start.uv0, end.uv0, t);
			vertex.uv1 = Vector2.Lerp(start.uv1, end.uv1, t);

			vertex.color = gradientColor.Evaluate(t);
			if (isMultiplyTextColor)
			{
				Color c = Color.Lerp(start.color, end.color, t);
				vertex.color = MultiplyColor(c, gradientColor.Evaluate(t));
			}
			else
			{
				vertex.color = gradientColor.Evaluate(t);
			}

			return vertex;
		}

		/// <summary>
		/// 设置文字的顶点颜色
		/// </summary>
		/// <param name="helper">文本的图像网格</param>
		private void DrawTextColor(VertexHelper helper)
		{
			// The whole stream is copied out first because the helper is cleared and then refilled
			// vertex by vertex.
			List<UIVertex> vertexList = new List<UIVertex>(helper.currentVertCount);
			helper.GetUIVertexStream(vertexList);
			helper.Clear();

			// GetUIVertexStream turns each quad into two triangles: corners 0,1,2 and 2,3,0.
			// Stream index 3 therefore repeats corner 2, index 5 repeats corner 0, and a step of 6
			// moves to the next glyph.
			int single = 6;
			int single2 = 0;
			while (single2 < vertexList.Count)
			{
				UIVertex text2;

				UIVertex text3;

				UIVertex text4;

				UIVertex text5;
				// Vertical pairs corners 0 and 1 (start edge) against corners 3 and 2 (stream
				// indices 4 and 3); horizontal pairs corners 0 and 3 against 1 and 2. Vertices
				// text2 and text4 lie on one side of the quad and text3 and text5 on the other.
				if (isVertical)
				{
					text2 = vertexList[single2];
					text3 = vertexList[single2 + 1];

					text4 = vertexList[single2 + 4];
					text5 = vertexList[single2 + 3];

				}
				else
				{
					text2 = vertexList[single2];

					text3 = vertexList[single2 + 4];

					text4 = vertexList[single2 + 1];
					text5 = vertexList[single2 + 2];
				}
				
				int num7 = 0;
				while (num7 < this.gradientColor.colorKeys.Length)
				{
					GradientColorKey key = this.gradientColor.colorKeys[num7];
					if (num7 == 0)
					{
						MultiplyColor(ref text2, key.color);
						MultiplyColor(ref text3, key.color);
						// With a single key, all four corners take that color and the whole quad
						// is emitted here, because no later key will emit it.
						if (this.gradientColor.colorKeys.Length == 1)
						{
							MultiplyColor(ref text4, key.color);
							MultiplyColor(ref text5, key.color);
							helper.AddVert(text2);
							helper.AddVert(text3);
							helper.AddVert(text5);
							helper.AddVert(text5);
							helper.AddVert(text4);
							helper.AddVert(text2);
						}
					}
					else
					{
						if (num7 == (this.gradientColor.colorKeys.Length - 1))
						{
							MultiplyColor(ref text4, key.color);
							MultiplyColor(ref text5, key.color);
							// The six vertices form two triangles covering the strip from the
							// current start edge to the far edge.
							helper.AddVert(text2);
							helper.AddVert(text3);
							helper.AddVert(text5);
							helper.AddVert(text5);
							helper.AddVert(text4);
							helper.AddVert(text2);
						}
						else
						{
							UIVertex text7;
							// The cut vertices are interpolated along each side, text3 toward
							// text5 and text2 toward text4, at the key's time.
							text7 = this.Lerp(text3, text5, key.time);
							helper.AddVert(text2);
							helper.AddVert(text3);
							helper.AddVert(text7);
							UIVertex text6 = this.Lerp(text2, text4, key.time);
							helper.AddVert(text7);
							helper.AddVert(text6);
							helper.AddVert(text2);
							// The cut edge becomes the new start edge, so the next strip begins
							// where this one ended.
							text2 = text6;
							text3 = text7;
						}
					}
					num7++;
				}
				single2 += single;
			}
			// Vertices per glyph: (keys - 1) * 6, for example 12 for three keys; a single key gives 6.
			int num5 = Mathf.Max(1, this.gradientColor.colorKeys.Length - 1) * (2 * 3);
			// AddTriangle uses indices in the order the vertices were added, three consecutive
			// vertices per triangle; for example, two glyphs with three keys give indices 0 to 23
			// in eight triangles.
			int num6 = 0;
			while (num6 < helper.currentVertCount)
			{
				for (int j = 0; j < num5; j += 3)
				{
					helper.AddTriangle(num6 + j, (num6 + j) + 1, (num6 + j) + 2);
				}
				num6 += num5;
			}
		}
	}
}
