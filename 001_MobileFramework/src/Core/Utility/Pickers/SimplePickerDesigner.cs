/*
 * Is itself a string-to-string dictionary whose keys become the rows of a Xamarin.Forms Picker.
 * InitializePicker clears the picker, adds the EmptyElement key first when one is set, then adds
 * each key in the dictionary's enumeration order, and can select index 0.
 */
using System.Collections.Generic;
using Xamarin.Forms;

namespace MobileFramework.Core.Utility.Pickers
{
    /// <summary>
    /// Base Model for SimplePicker Designer
    /// 
    /// Example:
    /// ------------------------------------------------------
    /// 
    /// public class GenderPickerDesigner : SimplePickerDesigner
    /// {
    ///     public GenderPickerDesigner(Picker picker) : this(picker, Singleton.Instance.Genders) { }
    ///     public GenderPickerDesigner(Picker picker, Dictionary<string, string> dictionary) : base(picker, dictionary) { }
    /// }   
    /// 
    /// </summary>
    public abstract class SimplePickerDesigner : Dictionary<string, string>
    {
        private readonly Picker Picker;

        public EmptyElement Empty { get; set; }

        public SimplePickerDesigner(Picker picker) : base()
        {
            Picker = picker;

        }
        /// <summary>
        /// Copies the entries of the given dictionary into this one, so later changes to the passed
        /// dictionary are not seen here.
        /// </summary>
        public SimplePickerDesigner(Picker picker, Dictionary<string, string> dictionary) : base(dictionary)
        {
            Picker = picker;
        }

        public void InitializePicker(bool selectFirst = false)
        {
            Picker.Items.Clear();

            if (Empty != null)
            {
                Picker.Items.Add(Empty.Key);
            }

            // Only the keys are shown; the values are never read in this class.
            foreach (string lbl in Keys)
            {
                Picker.Items.Add(lbl);
            }

            if (selectFirst)
            {
                SelectFirst();
            }
        }

        public void SelectFirst()
        {
            Picker.SelectedIndex = 0;
        }
    }
}
