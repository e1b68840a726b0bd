using System;

namespace update.Lib.Collections
{
  /// <summary>
  /// Array utility functions.
  /// </summary>
  public static class ArrayTools
  {
    /// <summary>
    /// Concatenates all the items in <paramref name="array1"/> and 
    /// <paramref name="array2"/>.
    /// </summary>
    /// <param name="array1">The array to be concatenated.</param>
    /// <param name="array2">The array to be concatenated.</param>
    /// <returns>An array with all the items of <paramref name="array1"/> and <paramref name="array2"/>.</returns>
    public static T[] Concatenate<T>(T[] array1, T[] array2)
    {
      // Length of the first array, kept as the offset where the second array's items go.
      int firstLength = array1.Length;

      // Resize the first array to be large enough.
      Array.Resize(ref array1, firstLength + array2.Length);

      // Append the second array to the end of the first.
      array2.CopyTo(array1, firstLength);

      // Array.Resize allocates a new array, so the caller's array1 is left unchanged; neither
      // argument may be null.
      return array1;
    }
  }
}
