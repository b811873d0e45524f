using System;
using System.Drawing;
using System.Collections;

namespace GalsaDex.Framework.Imaging.IO
{

	/// <summary>
	/// Keeps a list of colours together with how often each occurs.
	/// </summary>
	internal class ColourCounterList
	{
		
		/// <summary>
		/// The list keeps counters in insertion order for sorting, while the hashtable gives lookup
		/// by colour; both hold the same counter objects, so a count updated through Item is
		/// visible in List.
		/// </summary>
		private System.Collections.ArrayList _coloursList = new ArrayList();
		private System.Collections.Hashtable _coloursCollection = new Hashtable();

		public ColourCounterList()
		{

		}

		/// <summary>
		/// Sorts the list
		/// </summary>
		public void Sort()
		{
			_coloursList.Sort();
		}

		/// <summary>
		/// Adds a new colour
		/// </summary>
		/// <param name="c">The colour to add.</param>
		public void Add(Color c)
		{
			ColourCounter cc = new ColourCounter(c,1);
			_coloursList.Add(cc);
			// Hashtable.Add throws on a duplicate key, so callers must check Contains before
			// adding a colour already present.
			_coloursCollection.Add(c,cc);
		}

		/// <summary>
		/// Returns true if the colour is already in the collection.
		/// </summary>
		/// <param name="c">The color</param>
		/// <returns>Returns true if the color is already in the collection</returns>
		public bool Contains(Color c)
		{
			return _coloursCollection.Contains(c);
		}

		/// <summary>
		/// Returns a colour counter object for the specified color.
		/// </summary>
		/// <param name="c">The colour to look up.</param>
		/// <returns>The colour counter for the colour, or null if it is not present.</returns>
		public ColourCounter Item(Color c)
		{
			// Returns null when the colour has not been added.
			return (ColourCounter)_coloursCollection[c];
		}

		/// <summary>
		/// Returns the ColourCounters list
		/// </summary>
		public System.Collections.ArrayList List
		{
			get {return _coloursList;}
		}
	}

	/// <summary>
	/// A colour and the number of times it occurs.
	/// </summary>
	internal class ColourCounter : IComparable
	{

		public Color Colour = Color.White;
		public long Count = 0;

		public ColourCounter(Color c, long count)
		{
			Colour = c;
			Count = count;
		}

		#region IComparable Members

		/// <summary>
		/// Comparer for sorting the ColourCounters by descending count
		/// </summary>
		/// <param name="obj">The ColourCounter to compare with.</param>
		/// <returns>-1 if this count is higher, 0 if equal, 1 if lower.</returns>
		public int CompareTo(object obj)
		{
			
			// The cast throws if obj is not a ColourCounter; a null argument makes the Count
			// access throw.
			ColourCounter c = (ColourCounter)obj;
			
			// Higher counts sort first, so after Sort the most frequent colour is at index 0. Ties
			// keep no guaranteed order because ArrayList.Sort is not stable.
			if(Count > c.Count)
			{return -1;}
			else
			{
				if(Count==c.Count)
				{return 0;}
				else
				{return 1;}
			}
		}

		/// <summary>
		/// This object compares itself equal to another ColourCounter object if the colour of the object is equal
		/// </summary>
		/// <param name="obj">The ColourCounter to compare with.</param>
		/// <returns>True if both have the same colour.</returns>
		public override bool Equals(Object obj)
		{
			// Equality depends on colour alone and ignores Count, matching GetHashCode; comparing
			// with a non-ColourCounter object throws instead of returning false.
			ColourCounter c = (ColourCounter)obj;
			return this.Colour.Equals(c.Colour);
		}

		/// <summary>
		/// Returns the hash code for the colour of this colour counter
		/// </summary>
		/// <returns>The hash code of the colour.</returns>
		public override int GetHashCode()
		{
			return Colour.GetHashCode();
		}
		#endregion
	}
}
