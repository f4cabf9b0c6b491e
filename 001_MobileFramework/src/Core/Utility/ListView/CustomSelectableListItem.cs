/*
 * A base for list rows whose background reflects their selection state. Setting Selected swaps
 * BackgroundColor between a fixed hex colour and Color.Default, and every BackgroundColor
 * assignment raises a property change so that a bound view repaints.
 */
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace MobileFramework.Core.Utility.ListView
{
    public abstract class CustomSelectableListItem : ObservableObject, ICustomSelectableListItem
    {
        /* ************************************************************************************************* */

        private Color _backgroundColor;
        public Color BackgroundColor
        {
            get => _backgroundColor;
            set
            {
                _backgroundColor = value;
                // The event is raised even when the new colour equals the old one, since there is
                // no equality check.
                OnPropertyChanged(nameof(BackgroundColor));
            }
        }

        /* ************************************************************************************************* */

        private bool _selected;

        public bool Selected
        {
            get => _selected;
            set
            {
                // Selected itself raises no change notification; only the resulting
                // BackgroundColor change is announced.
                _selected = value;
                if (value)
                {
                    BackgroundColor = Color.FromHex("E3E3E3");
                }
                else
                {
                    BackgroundColor = Color.Default;
                }
            }
        }

        /* ************************************************************************************************* */
    }
}
