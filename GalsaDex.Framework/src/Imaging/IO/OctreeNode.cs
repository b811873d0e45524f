using System.Drawing;
using System.Drawing.Imaging;

namespace GalsaDex.Framework.Imaging.IO
{
	/// <summary>
	/// A node of the colour octree ImageWriter builds for GIF palettes. Each level splits the
	/// colours by one bit of red, green and blue; a leaf sums the colours of the pixels that
	/// reach it, and the palette gets their average.
	/// </summary>
	public class OctreeNode
	{
		public OctreeNode[] Nodes = new OctreeNode[8];
		public int Depth = 0;
		public int Pixels = 0;
		public long Red = 0;
		public long Green = 0;
		public long Blue = 0;
		public int PaletteIndex = 0;

		/// <summary>
		/// The deepest node whose children are all leaves, preferring the one with fewest
		/// pixels: merging it loses the least.
		/// </summary>
		public OctreeNode FindBestNodeToTrim()
		{
			OctreeNode best = null;
			bool hasChildren = false;
			bool allLeaves = true;
			foreach (OctreeNode child in Nodes)
			{
				if (child == null)
					continue;
				hasChildren = true;
				if (child.Pixels == 0)
				{
					allLeaves = false;
					OctreeNode candidate = child.FindBestNodeToTrim();
					if (candidate != null && (best == null || candidate.Depth > best.Depth || (candidate.Depth == best.Depth && candidate.CountPixels() < best.CountPixels())))
						best = candidate;
				}
			}
			if (hasChildren && allLeaves)
				return this;
			return best;
		}

		/// <summary>
		/// Merges the children into this node, which becomes a leaf; returns how many leaves were
		/// merged.
		/// </summary>
		public int Trim()
		{
			int merged = 0;
			for (int i = 0; i < Nodes.Length; i++)
			{
				if (Nodes[i] == null)
					continue;
				Pixels += Nodes[i].Pixels;
				Red += Nodes[i].Red;
				Green += Nodes[i].Green;
				Blue += Nodes[i].Blue;
				Nodes[i] = null;
				merged++;
			}
			return merged;
		}

		public void CountLeafNodes(ref int count)
		{
			if (Pixels > 0)
			{
				count++;
				return;
			}
			foreach (OctreeNode child in Nodes)
			{
				if (child != null)
					child.CountLeafNodes(ref count);
			}
		}

		/// <summary>
		/// Gives each leaf the next palette entry, its average colour, in tree order.
		/// </summary>
		public void MakePalette(ref int index, ColorPalette palette)
		{
			if (Pixels > 0)
			{
				PaletteIndex = index;
				palette.Entries[index++] = Color.FromArgb((int)(Red / Pixels), (int)(Green / Pixels), (int)(Blue / Pixels));
				return;
			}
			foreach (OctreeNode child in Nodes)
			{
				if (child != null)
					child.MakePalette(ref index, palette);
			}
		}

		private int CountPixels()
		{
			int pixels = Pixels;
			foreach (OctreeNode child in Nodes)
			{
				if (child != null)
					pixels += child.CountPixels();
			}
			return pixels;
		}
	}
}
