/*
 * String helpers that split a path on a separator character and return either its folder part or
 * its last segment.
 */
using UnityEngine;


namespace GALDETRO.DevTool.Helper
{
    public static class StringHelper
    {
        public static string ExtractFolderPath(string fileNamePath, char slash = '/')
        {
            // Rejoins every segment except the last: "a/b/c.txt" gives "a/b", and a path with no
            // separator gives an empty string.
            string[] slashSegments = fileNamePath.Split(slash);

            string result = string.Empty;

            for (int id = 0; id < slashSegments.Length - 1; id++)
                result += slashSegments[id] + (id == slashSegments.Length - 2 ? string.Empty : slash.ToString());

            return result;
        }

        public static string ExtractFileName(string fileNamePath, bool includeExtension, char slash = '/')
        {
            string[] slashSegments = fileNamePath.Split(slash);

            if (includeExtension)
                return slashSegments[slashSegments.Length - 1];

            // Drops only the last dot segment: "a.b.txt" gives "a.b". A name with no dot is
            // returned whole, because at least one segment is always kept.
            string[] dotSegments = slashSegments[slashSegments.Length - 1].Split('.'); 

            return string.Join(".", dotSegments, 0, Mathf.Max(1, dotSegments.Length - 1));
        }
    }

}
