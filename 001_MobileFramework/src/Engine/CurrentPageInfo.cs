/*
 * Immutable snapshot of the page the user is on, whether it is shown modally, and a type. CanExit
 * is true unless the page implements IAppExitDisabled.
 */
using System;
using MobileFramework.Core;
using Xamarin.Forms;

namespace MobileFramework.Engine
{
    public class CurrentPageInfo
    {
        public readonly Page Page;
        public readonly bool IsModal;
        public readonly Type Type;

        internal CurrentPageInfo(Page page, bool modal, Type type)
        {
            Page = page;
            IsModal = modal;
            Type = type;
        }

        public bool CanExit
        {
            get { return Page is not IAppExitDisabled; }
        }
    }
}
