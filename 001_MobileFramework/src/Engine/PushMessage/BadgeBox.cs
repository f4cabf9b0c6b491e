/*
 * Holds a badge's number and icon, settable only from inside this assembly.
 */
using System;

namespace MobileFramework.Engine.PushMessage
{
    public class BadgeBox
    {
        public int Number { get; internal set; }
        public String Icon { get; internal set; }
    }
}
