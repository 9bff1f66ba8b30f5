// Stand-in for Unity's script attributes (inspector and editor hints): they only mark the code.
using System;

namespace UnityEngine
{
    public sealed class HideInInspector : Attribute
    {
    }

    // Placeholders read it: a [SerializeField] field is filled as a public one is.
    public sealed class SerializeField : Attribute
    {
    }

    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public sealed class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }

        public AddComponentMenu(string menuName, int order)
        {
        }
    }

    public sealed class DisallowMultipleComponent : Attribute
    {
    }

    public sealed class ContextMenu : Attribute
    {
        public ContextMenu(string itemName)
        {
        }
    }
}
