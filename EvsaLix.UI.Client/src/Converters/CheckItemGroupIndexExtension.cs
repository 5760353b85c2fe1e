/*
 * Maps each distinct Key string to a stable integer held in a static table that every instance
 * shares, so equal keys anywhere in the markup get equal indexes.
 */
using System;
using System.Windows.Markup;

namespace EvsaLix.UI.Converters
{
    public class CheckItemGroupIndexExtension : MarkupExtension
    {
        public override Object ProvideValue(IServiceProvider serviceProvider)
        {
            return Key == null ? -1 : GetIndex(Key);
        }

        public string Key { get; set; }

        private static int counter;

        static int GetIndex(string key)
        {
            if (!Indexes.ContainsKey(key))
            {
                // Numbering starts at 1: keys "a", "b", "a" yield 1, 2, 1. So the -1 returned for
                // a null Key never matches an assigned index.
                int index = ++counter;
                Indexes.Add(key, index);
                return index;
            }
            return Indexes[key];
        }
        static readonly System.Collections.Generic.Dictionary<string, int> Indexes =
         new System.Collections.Generic.Dictionary<string, int>();

    }
}
