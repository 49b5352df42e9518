// Stand-in for Odin Inspector (Sirenix.OdinInspector): the attributes of UIManager's editor
// buttons; pressing such a button is the host calling the method.
using System;

namespace Sirenix.OdinInspector
{
    public class BoxGroupAttribute : Attribute
    {
        public BoxGroupAttribute(string group)
        {
        }
    }

    public class ButtonAttribute : Attribute
    {
        public ButtonAttribute(string name)
        {
        }
    }
}
