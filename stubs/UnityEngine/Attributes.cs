// Stand-in for the Unity editor attributes that the scripts carry. They only label the inspector.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public readonly string header;

        public HeaderAttribute(string header)
        {
            this.header = header;
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class AddComponentMenuAttribute : Attribute
    {
        public readonly string componentMenu;

        public AddComponentMenuAttribute(string componentMenu)
        {
            this.componentMenu = componentMenu;
        }
    }
}
