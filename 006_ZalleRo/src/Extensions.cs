/*
 * Shuffles sequences with a RandomSecureVersion that Lazy creates once, on first use;
 * ShuffleTextSecure shuffles a string's characters through ShuffleSecure.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZalleRo
{
    static class Extensions
    {
        private static readonly Lazy<RandomSecureVersion> RandomSecure = new Lazy<RandomSecureVersion>(() => new RandomSecureVersion());

        public static IEnumerable<T> ShuffleSecure<T>(this IEnumerable<T> source)
        {
            // The source is copied into an array and left untouched. Each step yields a random
            // pick from positions i to the end and moves element i into the picked slot, so the
            // elements not yet yielded stay at i+1 onward.
            var elements = source.ToArray();
            for (var i = 0; i < elements.Length; i++)
            {
                var swapIndex = RandomSecure.Value.Next(i, elements.Length);
                yield return elements[swapIndex];
                elements[swapIndex] = elements[i];
            }
        }

        public static String ShuffleTextSecure(this String source)
        {
            var elements = source.ShuffleSecure().ToArray();
            return new String(elements);
        }
    }
}
