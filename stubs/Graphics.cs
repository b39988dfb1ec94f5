// Stand-in for the PlayStation Mobile runtime (Sce.PlayStation.Core.Graphics): a 960x544 screen that draws no pixels.
// Each SwapBuffers waits for the next 1/60 s tick, as vertical sync does, and writes one trace line for the frame:
// its number, then each quad drawn as the texture's file name, its rectangle in frame-buffer pixels and, after @, the
// top left of the part of the texture it shows.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;

namespace Sce.PlayStation.Core.Graphics
{
	public enum EnableMode { DepthTest, Blend, ScissorTest }
	public enum DepthFuncMode { GEqual }
	public enum DrawMode { Triangles, TriangleStrip }
	public enum VertexFormat { Float2, Float3 }
	public enum TextureFilterMode { Nearest }

	public class FrameBuffer
	{
		public const int kWidth = 960;
		public const int kHeight = 544;
		public int Width { get { return kWidth; } }
		public int Height { get { return kHeight; } }
	}

	public class ShaderProgram : IDisposable
	{
		public ShaderProgram(string fileName)
		{
		}

		public void Dispose()
		{
		}
	}

	public class Texture2D : IDisposable
	{
		public int Width { get; private set; }
		public int Height { get; private set; }
		public string FileName { get; private set; }

		// The size comes from the PNG header: IHDR width and height, big-endian, at bytes 16 and 20.
		public Texture2D(string fileName, bool mipmap)
		{
			if (!File.Exists(fileName))
				throw new FileNotFoundException("no texture file", fileName);
			byte[] header = new byte[24];
			using (FileStream file = File.OpenRead(fileName))
				file.ReadExactly(header, 0, header.Length);
			Width = (header[16] << 24) | (header[17] << 16) | (header[18] << 8) | header[19];
			Height = (header[20] << 24) | (header[21] << 16) | (header[22] << 8) | header[23];
			FileName = Path.GetFileName(fileName);
		}

		public void SetFilter(TextureFilterMode mode)
		{
		}

		public void Dispose()
		{
		}
	}

	public class VertexBuffer : IDisposable
	{
		internal float[][] m_Streams = new float[2][];

		public VertexBuffer(int vertexCount, VertexFormat[] formats)
		{
		}

		public void SetVertices(int stream, float[] vertices, int offset, int stride, int count)
		{
			int size = (0 == stream) ? 3 : 2;
			m_Streams[stream] = new float[count * size];
			Array.Copy(vertices, offset, m_Streams[stream], 0, count * size);
		}

		public void Dispose()
		{
		}
	}

	public class GraphicsContext : IDisposable
	{
		private static readonly long kTicksPerFrame = Stopwatch.Frequency / 60;
		private FrameBuffer m_FrameBuffer = new FrameBuffer();
		private Texture2D m_Texture = null;
		private VertexBuffer m_VertexBuffer = null;
		private StringBuilder m_Quads = new StringBuilder();
		private int m_Frame = 0;
		private long m_NextTick = Stopwatch.GetTimestamp();

		public FrameBuffer GetFrameBuffer() { return m_FrameBuffer; }
		/// <summary>
		/// These render-state calls keep nothing here, so depth, blending and scissor have no
		/// effect on the traced quads.
		/// </summary>
		public void Enable(EnableMode mode) { }
		public void Disable(EnableMode mode) { }
		public void SetDepthFunc(DepthFuncMode mode, bool write) { }
		public void SetShaderProgram(ShaderProgram program) { }
		public void SetClearColor(float r, float g, float b, float a) { }
		public void SetClearDepth(float depth) { }
		public void SetScissor(int x, int y, int w, int h) { }
		public void SetTexture(int index, Texture2D texture) { m_Texture = texture; }
		public void SetVertexBuffer(int index, VertexBuffer buffer) { m_VertexBuffer = buffer; }
		public void Dispose() { }

		public void Clear()
		{
			// Only the quads kept for the trace are dropped; no colour or depth buffer is cleared,
			// as it is on the device.
			m_Quads.Clear();
		}

		// Draws the triangles that the mode makes of the vertices (each three apart for Triangles, each one apart for
		// TriangleStrip) and leaves out those with no area; each two drawn make a quad, whose rectangle spans their
		// positions, turned back from clip space into pixels.
		public void DrawArrays(DrawMode mode, int first, int count)
		{
			float[] positions = m_VertexBuffer.m_Streams[0];
			float[] uvs = m_VertexBuffer.m_Streams[1];
			List<int> drawn = new List<int>();
			for (int t = first; t + 3 <= first + count; t += (DrawMode.Triangles == mode) ? 3 : 1)
			{
				float ax = positions[t * 3 + 3] - positions[t * 3], ay = positions[t * 3 + 4] - positions[t * 3 + 1];
				float bx = positions[t * 3 + 6] - positions[t * 3], by = positions[t * 3 + 7] - positions[t * 3 + 1];
				if (ax * by != ay * bx)
					drawn.Add(t);
			}
			for (int pair = 0; pair + 2 <= drawn.Count; pair += 2)
			{
				float minX = float.MaxValue, minY = float.MaxValue, maxX = float.MinValue, maxY = float.MinValue;
				float minU = float.MaxValue, minV = float.MaxValue;
				for (int corner = 0; corner < 6; corner++)
				{
					int v = drawn[pair + corner / 3] + corner % 3;
					minU = Math.Min(minU, uvs[v * 2]);
					minV = Math.Min(minV, uvs[v * 2 + 1]);
					minX = Math.Min(minX, positions[v * 3]);
					maxX = Math.Max(maxX, positions[v * 3]);
					minY = Math.Min(minY, positions[v * 3 + 1]);
					maxY = Math.Max(maxY, positions[v * 3 + 1]);
				}
				int x = (int)Math.Round((minX + 1.0f) * FrameBuffer.kWidth / 2);
				int y = (int)Math.Round((1.0f - maxY) * FrameBuffer.kHeight / 2);
				int w = (int)Math.Round((maxX + 1.0f) * FrameBuffer.kWidth / 2) - x;
				int h = (int)Math.Round((1.0f - minY) * FrameBuffer.kHeight / 2) - y;
				m_Quads.Append(' ').Append(m_Texture.FileName).Append(' ').Append(x).Append(',').Append(y).Append(',').Append(w).Append(',').Append(h)
					.Append('@').Append((int)Math.Round(minU * m_Texture.Width)).Append(',').Append((int)Math.Round(minV * m_Texture.Height));
			}
		}

		public void SwapBuffers()
		{
			Trace.write("frame " + m_Frame + m_Quads.ToString());
			m_Frame++;
			m_NextTick += kTicksPerFrame;
			long wait = m_NextTick - Stopwatch.GetTimestamp();
			if (wait > 0)
				Thread.Sleep((int)(wait * 1000 / Stopwatch.Frequency));
			else
				m_NextTick = Stopwatch.GetTimestamp();
		}
	}
}
