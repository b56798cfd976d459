/*
 * Settable menu entry holding a title, an icon string and a TargetType.
 */
using System;

namespace GarvaVia.MenuItems
{
   public class CenterMasterPageItem
    {
        public string Title { get; set; }

        public string Icon { get; set; }

        public Type TargetType { get; set; }

    }
}
