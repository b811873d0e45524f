/*
 * Holds a two-dimensional grid of float weights with an odd width and height, so the grid has a
 * centre cell, along with a Factor and an OffSet kept beside it. The constructors fix the size and
 * zero every cell. Callers then fill Cells by index through the returned array, and UpdateFactor
 * recomputes Factor as the sum of all weights.
 */
using System;
using System.Xml;
using GalsaDex.Framework.WorkFlowManagement.Exceptions;
using GalsaDex.Framework.Interfaces.WorkFlowManagement;
using System.Xml.Serialization;

namespace GalsaDex.Framework.Imaging
{
	/// <summary>
	/// Summary description for KernalMatrix.
	/// </summary>
	[Serializable()]
	public class KernalMatrix
	{
		private float[,] _cells = null;
		private float _factor = (float)0;
		
		/// <summary>
		/// These defaults never survive construction, because both constructors set the width and
		/// height.
		/// </summary>
		private int _width = 3;
		private int _height = 3;
		private float _offSet = (float)0;

		public KernalMatrix(int size)
		{
			// Zero and even sizes throw; with size 3 the grid is 3 by 3 and its centre is cell
			// [1,1].
			if (size%2==0)//check it's odd
			{
				throw new InvalidPropertyValueException("The kernal matrix size must be an odd number so that the kernal has a centre value (3x3, 5v5, 7x7 etc)", (IOperation)null);
			}
			_width =  size;
			_height = size;
			_cells = new float[size, size];
			SetAll(0F);
		}

		public KernalMatrix(int width, int height)
		{
			if (width%2==0)
			{
				throw new InvalidPropertyValueException("The kernal matrix width must be an odd number so that the kernal has a centre value (3x3, 5v5, 7x7 etc)", (IOperation)null);
			}
			if (height%2==0)
			{
				throw new InvalidPropertyValueException("The kernal matrix height must be an odd number so that the kernal has a centre value (3x3, 5v5, 7x7 etc)", (IOperation)null);
			}
			_width =  width;
			_height = height;
			// The first index is x across the width and the second is y down the height, matching
			// the loops in SetAll, UpdateFactor and DebugPrint.
			_cells = new float[width, height];
			SetAll(0F);
		}

		[XmlElement("Cells")]
		public float[,] Cells
		{
			get{return _cells;}
		}

		[XmlElement("Factor")]
		public float Factor
		{
			get {return _factor;}
			set {_factor = value;}
		}

		[XmlElement("Width")]
		public int Width
		{
			get {return _width;}
		}

		[XmlElement("Height")]
		public int Height
		{
			get{return _height;}
		}

		[XmlElement("Offset")]
		public float OffSet
		{
			get {return _offSet;}
			set {_offSet = value;}
		}

		public void SetAll(float initValue)
		{
			for (int x = 0; x<_width; x++)
			{
				for (int y = 0; y<_height; y++)
				{
					_cells[x,y] = initValue;
				}
			}
		}

		public void UpdateFactor()
		{
			_factor = (float)0;
			for (int x = 0; x<_width; x++)
			{
				for (int y = 0; y<_height; y++)
				{
					_factor += _cells[x,y];
				}
			}
			// A weight total of zero, as in a grid whose positive and negative weights cancel,
			// becomes 1, so Factor is never zero after this call; a 3x3 grid of ones gives 9.
			if (_factor == (float) 0)
			{
				_factor = (float) 1;
			}
		}
		
		public void DebugPrint()
		{
			Console.Write("Matrix width = " + _width + " Matrix height = " + _height + " (Factor = " + Factor + ", Offset = " + OffSet + "):\r\n");
			// Rows are printed with y in the outer loop, so each printed line is one row and lists
			// its x values from left to right.
			for (int y = 0; y<_height; y++)
			{
				for (int x = 0; x<_width; x++)
				{
					Console.Write(_cells[x,y] + " ");
				}
				Console.Write("\r\n");
			}
			Console.Write("\r\n");
		}
	}
}
