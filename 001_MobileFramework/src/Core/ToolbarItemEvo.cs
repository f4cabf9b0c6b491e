/*
 * Adds a font-glyph icon and a visibility flag to a toolbar item, and applies visibility by adding
 * the item to its parent page's toolbar or removing it. Changes to font family, glyph, color or
 * size rebuild the icon in OnIconChanged, and IsVisible changes run OnIsVisibleChanged. When the
 * parent is a ContentPageEngine, GetToolbarItemList registers the item in that page's
 * ToolbarItemList, and the toolbar is rebuilt from that list so visible items keep their
 * registration order. While hidden, the item's text, icon and command are stashed in the old*
 * fields and blanked, then restored on the next IsVisible change. Toolbar edits are queued on the
 * main thread.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using MobileFramework.Core;
using Xamarin.Forms;

namespace MobileFramework.Core
{
    public class ToolbarItemEvo : ToolbarItem
    {
        /// <summary>
        /// Icon size passed to FontImageSource.Size when Size is never set.
        /// </summary>
        public const int DEFAULT_SIZE = 24;

        public ToolbarItemEvo() { }

        /// <summary>
        /// Stash filled when the item is hidden while it is on a toolbar; oldMe is true while the
        /// stash holds the item's real text, icon and command.
        /// </summary>
        private ICommand oldCommand;
        private ImageSource oldImage;
        private string oldText;
        private bool oldMe;

        #region Bindable Properties


        /// <summary>
        /// All four icon properties share OnIconChanged, so once glyph and font family are both
        /// set, a change to any of them rebuilds the icon.
        /// </summary>
        public static BindableProperty FontFamilyProperty = BindableProperty.Create(
            "FontFamily", typeof(string), typeof(ToolbarItemEvo), null,
            defaultBindingMode: BindingMode.OneWay,
            propertyChanged: OnIconChanged);

        public string FontFamily
        {
            get { return (string)GetValue(FontFamilyProperty); }
            set { SetValue(FontFamilyProperty, value); }
        }

        public static BindableProperty GlyphProperty = BindableProperty.Create(
            "Glyph", typeof(string), typeof(ToolbarItemEvo), null,
            defaultBindingMode: BindingMode.OneWay,
            propertyChanged: OnIconChanged);

        public string Glyph
        {
            get { return (string)GetValue(GlyphProperty); }
            set { SetValue(GlyphProperty, value); }
        }


        public static BindableProperty ColorProperty = BindableProperty.Create(
            "Color", typeof(Color), typeof(ToolbarItemEvo), Color.Black,
            defaultBindingMode: BindingMode.OneWay,
            propertyChanged: OnIconChanged);

        public Color Color
        {
            get { return (Color)GetValue(ColorProperty); }
            set { SetValue(ColorProperty, value); }
        }


        public static BindableProperty SizeProperty = BindableProperty.Create(
            "Size", typeof(int), typeof(ToolbarItemEvo), DEFAULT_SIZE,
            defaultBindingMode: BindingMode.OneWay,
            propertyChanged: OnIconChanged);

        public int Size
        {
            get { return (int)GetValue(SizeProperty); }
            set { SetValue(SizeProperty, value); }
        }

        /// <summary>
        /// Builds a FontImageSource from the current values and applies it, then brings a
        /// ContentPage parent's toolbar into line with the item.
        /// </summary>
        private static void OnIconChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            if (!(bindable is ToolbarItemEvo item))
            {
                return;
            }
            FontImageSource source = null;
            // Glyph and font family must both be non-blank, so setting only Color or Size, or
            // setting them first, has no effect until the other two are present.
            if (!string.IsNullOrWhiteSpace(item.Glyph) && !string.IsNullOrWhiteSpace(item.FontFamily))
            {
                source = new FontImageSource()
                {
                    Color = item.Color,
                    FontFamily = item.FontFamily,
                    Glyph = item.Glyph,
                    Size = item.Size
                };
            }
            // With no icon to build, the existing IconImageSource is left unchanged.
            if (source == null)
            {
                return;
            }
            // While the item is hidden, the new icon goes into the stash, so it appears when
            // OnIsVisibleChanged restores the item.
            if (item.oldMe)
            {
                item.oldImage = source;
                return;
            }
            item.IconImageSource = source;

            // Without a parent there is no toolbar to update, so only the icon is set.
            if (item.Parent == null)
            {
                return;
            }

            // Only ContentPage parents are synchronised here; for any other parent only the icon
            // changes.
            if (item.Parent is ContentPage page)
            {
                // This call also appends the item to the engine's list if it is not there yet.
                var toolbarItemList = item.GetToolbarItemList();

                var toolbarItems = page.ToolbarItems;
                // The toolbar collection is captured now and edited later on the main thread.
                Device.BeginInvokeOnMainThread(() =>
                {
                    if (toolbarItemList != null)
                    {
                        // With an ordered list, the toolbar is cleared and refilled with the
                        // visible registered items in list order, so toggling one item leaves the
                        // others in their places.
                        toolbarItems.Clear();
                        toolbarItemList.ForEach(x => { if (x.IsVisible) { toolbarItems.Add(x); } });
                    }
                    else if (item.IsVisible && !toolbarItems.Contains(item))
                    {
                        toolbarItems.Add(item);
                    }
                }); 
            }
        }


        /// <summary>
        /// Defaults to true; a change takes effect through the parent page's toolbar collection in
        /// OnIsVisibleChanged.
        /// </summary>
        public static BindableProperty IsVisibleProperty = BindableProperty.Create(
            "IsVisible", typeof(bool), typeof(ToolbarItemEvo), true,
            defaultBindingMode: BindingMode.OneWay,
            propertyChanged: OnIsVisibleChanged);

        public bool IsVisible
        {
            get { return (bool)GetValue(IsVisibleProperty); }
            set { SetValue(IsVisibleProperty, value); }
        }

        /// <summary>
        /// Returns the parent ContentPageEngine's ToolbarItemList, or null when the parent is
        /// another type or the list is null. It also appends this item to that list once, so the
        /// item's position is set by the first handler that runs while it has this parent.
        /// </summary>
        private List<ToolbarItemEvo> GetToolbarItemList()
        {
            List<ToolbarItemEvo> toolbarItemList = null;

            if (Parent is ContentPageEngine pgEngine)
            {
                toolbarItemList = pgEngine.ToolbarItemList;
                if (toolbarItemList != null && !toolbarItemList.Contains(this))
                {
                    toolbarItemList.Add(this);
                }
            }

            return toolbarItemList;
        }
        /// <summary>
        /// Applies IsVisible to the toolbar of a ContentPage or TabbedPage parent.
        /// </summary>
        private static void OnIsVisibleChanged(BindableObject bindable, object oldvalue, object newvalue)
        {
            if (!(bindable is ToolbarItemEvo item))
            {
                return;
            }
            // Any IsVisible change first restores the stashed text, icon and command, so an item
            // that was hidden comes back with its own content; if this change hides it again, they
            // are stashed again below.
            if (item.oldMe)
            {
                item.Text = item.oldText;
                item.IconImageSource = item.oldImage;
                item.Command = item.oldCommand;
                item.oldMe = false;
                item.oldText = null;
                item.oldImage = null;
                item.oldCommand = null;
            }
            // With no parent the change reaches no toolbar, although the restored values above
            // still apply.
            if (item.Parent == null)
            {
                return;
            }
            
            IList<ToolbarItem> pageToolbarItems = null;
            if (item.Parent is ContentPage page)
            {
                pageToolbarItems = page.ToolbarItems;
            }
            else if (item.Parent is TabbedPage tabToolbarItems)
            {
                pageToolbarItems = tabToolbarItems.ToolbarItems;
            }
            else
            {
                // Any other parent type is logged and throws, and the exception reaches whoever
                // set IsVisible.
                Log.Logger.Instance.Error(()=> "ToolbarItemEvo => OnIsVisibleChanged, parent page not valid cast",true);
                throw new Exception("OnIsVisibleChanged, parent page not valid cast");
            }

            if (pageToolbarItems != null)
            {
                var toolbarItemList = item.GetToolbarItemList();

                // Becoming visible, or any change while the item is absent from a toolbar backed
                // by an ordered list, rebuilds the toolbar or adds the item.
                if ((bool)newvalue || (toolbarItemList != null && !pageToolbarItems.Contains(item)))
                {
                    // On a list-backed page the whole toolbar is rebuilt; otherwise, for example
                    // on a TabbedPage, the item is added directly.
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        if (toolbarItemList != null)
                        {
                            pageToolbarItems.Clear();
                            toolbarItemList.ForEach(x => { if (x.IsVisible) { pageToolbarItems.Add(x); } });
                        }
                        else
                        {
                            pageToolbarItems.Add(item);
                        }
                    });
                }
                else if (!(bool)newvalue && pageToolbarItems.Contains(item))
                {
                    // Hiding an item that is on the toolbar saves its text, icon and command and
                    // blanks them at once, while the removal waits in the main-thread queue. If
                    // the item is not on the toolbar and there is no ordered list, nothing
                    // happens.
                    item.oldText = item.Text;
                    item.oldImage = item.IconImageSource;
                    item.oldCommand = item.Command;
                    item.oldMe = true;
                    item.Text = "";
                    item.IconImageSource = null;
                    item.Command = null;
                    Device.BeginInvokeOnMainThread(() =>
                    {
                        pageToolbarItems.Remove(item);
                    });
                }
            }
        }

        #endregion
    }
}
