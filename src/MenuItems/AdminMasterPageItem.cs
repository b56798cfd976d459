/*
 * Settable menu entry pairing a title and icon string with a TargetType.
 */
using System;

namespace GarvaVia.MenuItems
{
    public class AdminMasterPageItem
    {
        public string Title { get; set; }

        public string Icon { get; set; }

        public Type TargetType { get; set; }
    }
}
