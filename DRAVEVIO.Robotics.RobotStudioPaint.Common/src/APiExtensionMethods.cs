using System;
using System.Collections;
using System.Collections.Generic;
using DRAVEVIO.Robotics.RobotStudio;

namespace DRAVEVIO.Robotics.RobotStudioPaint.Common
{
	/// <summary>
	/// APiExtensionMethods class
	/// </summary>
	public static class APiExtensionMethods
	{
		/// <summary>
		/// Adds a range of items to a non-generic list
		/// </summary>
		/// <param name="coll">A non-generic list</param>
		/// <param name="items">Items that are to be added</param>
		public static void AddRange(this IList coll, IEnumerable items)
		{
			// Each item is added in enumeration order through IList.Add, so a fixed-size or
			// read-only list throws partway and keeps the items already added.
			foreach (var i in items)
				coll.Add(i);
		}

		/// <summary>
		/// Adds a range of items to a generic list
		/// </summary>
		/// <typeparam name="T">Arbitrary object types</typeparam>
		/// <param name="coll">A generic list</param>
		/// <param name="items">Items that are to be added</param>
		public static void AddRange<T>(this IList<T> coll, IEnumerable<T> items)
		{
			// Items go one at a time through IList<T>.Add; nothing is added in bulk and an empty
			// sequence leaves the list unchanged.
			foreach (T i in items)
				coll.Add(i);
		}

		/// <summary>
		/// Adds a range of items to a collection
		/// </summary>
		/// <typeparam name="T">Arbitrary object types</typeparam>
		/// <param name="coll">A collection</param>
		/// <param name="items">Items that are to be added</param>
		public static void AddRange<T>(this ICollection<T> coll, IEnumerable<T> items)
		{
			// Works on any ICollection<T>, so for a set the duplicates are handled by that
			// collection's own Add.
			foreach (T i in items)
				coll.Add(i);
		}

        /// <summary>
        /// Determines whether the System.Collections.Hashtable contains a specific key.
        /// </summary>
        /// <param name="coll">Attribute Collection</param>
        /// <param name="key">The key to locate in the System.Collections.Hashtable.</param>
        /// <returns>true if the System.Collections.Hashtable contains an element with the specified key; otherwise, false.</returns>
        public static bool ContainsKey(this AttributeCollection coll, string key)
        {
            // Lets attribute collections be queried with the same ContainsKey name used for
            // dictionaries.
            return coll.ContainsAttributeKey(key);
        }
    }
}
