/*
 * Declares a marker attribute that takes an author name string and may be applied more than once
 * to a class, struct, enum or interface.
 */
using System;

namespace GalsaDex.Framework.Controls.CustomOpenFileDialog
{
	[AttributeUsage(
		AttributeTargets.Class |
		AttributeTargets.Struct |
		AttributeTargets.Enum |
		AttributeTargets.Interface,
		AllowMultiple = true)]	// multiuse attribute
	[Author("Doe, Jane")]
	internal class AuthorAttribute : System.Attribute
	{
		public AuthorAttribute(string authorName)
		{

		}
	}
}
