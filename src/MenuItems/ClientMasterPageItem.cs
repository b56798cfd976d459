/*
 * Settable menu entry with a title, a TargetType and an icon string.
 */
using System;

namespace GarvaVia.MenuItems
{
    public class ClientMasterPageItem
    {
        public string Title { get; set; }

        public Type TargetType { get; set; }

        public string Icon { get; set; }
    }
}
