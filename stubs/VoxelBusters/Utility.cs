// Stand-in for VoxelBusters Utility (VoxelBusters.Utility): the string and dictionary extensions the game calls.
using System.Collections;

namespace VoxelBusters.Utility
{
    public static class Extensions
    {
        public static string GetPrintableString(this string value) => value ?? "NULL";

        public static T GetIfAvailable<T>(this IDictionary dictionary, string key)
        {
            return dictionary.Contains(key) && dictionary[key] is T value ? value : default(T);
        }

        // The first key whose value equals the given one, or null.
        public static string GetKey<T>(this IDictionary dictionary, T value)
        {
            foreach (DictionaryEntry entry in dictionary)
            {
                if (Equals(entry.Value, value))
                {
                    return entry.Key as string;
                }
            }
            return null;
        }
    }
}
