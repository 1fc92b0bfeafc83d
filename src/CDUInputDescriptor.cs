/*
 * Describes a named, typed input with a description, and orders descriptors by Name when sorted.
 */
using System;

namespace Radius.SiriusCAD.Cloud.Common {
    public class CDUInputDescriptor : IComparable<CDUInputDescriptor>
    {
        public CDUInputDescriptor()
        {
        }

        public string Name { get; set; }

        public string DataType { get; set; }

        public string Desc { get; set; }

        /// <summary>
        /// Uses culture-sensitive String.Compare, so a null Name sorts before any non-null Name;
        /// other itself must not be null.
        /// </summary>
        public int CompareTo(CDUInputDescriptor other)
        {
            return String.Compare(Name, other.Name);
        }
    }
}
