using System.Linq;

namespace System.Collections.Generic
{
   /// <summary>
   /// Contains helper methods for constructing List objects.
   /// </summary>
   public static class ListBuilder
   {
      /// <summary>
      /// Creates a list that is initialized with an element repeated for a certain number of times.
      /// </summary>
      /// <typeparam name="T">The list type parameter.</typeparam>
      /// <param name="value">The value to repeat.</param>
      /// <param name="count">The number of times to repeat.</param>
      /// <returns>Returns a newly constructed list.</returns>
      public static List<T> Repeated<T>(T value, int count)
      {
         // The capacity is set up front to avoid regrowth. A negative count throws
         // ArgumentOutOfRangeException, and a count of 0 gives an empty list.
         var list = new List<T>(count);
         // For a reference type, every element refers to the same instance, so changing one
         // changes them all.
         list.AddRange(Enumerable.Repeat(value, count));
         return list;
      }

      /// <summary>
      /// Creates a list that is default initialized with an element repeated for a certain number of times.
      /// </summary>
      /// <typeparam name="T">The list type parameter.</typeparam>
      /// <param name="count">The number of times to repeat.</param>
      /// <returns>Returns a newly constructed list.</returns>
      public static List<T> RepeatedDefault<T>(int count)
      {
         // Produces null for reference types and zero or empty values for value types.
         return Repeated(default(T), count);
      }
      
   }
}
