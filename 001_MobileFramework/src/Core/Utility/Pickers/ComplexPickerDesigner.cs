/*
 * Fills a Xamarin.Forms Picker from a list of objects, using the abstract label function for each
 * entry. At the same time it builds a dictionary that maps each label back to its object. Each
 * InitializePicker call rebuilds both from scratch, optionally puts an EmptyElement key row first,
 * and can select the first row. Subclasses supply GetPickerLabel and GetReturnKey, but only the
 * label is used here.
 */
using System.Collections.Generic;
using Xamarin.Forms;

namespace MobileFramework.Core.Utility.Pickers
{
    /// <summary>
    /// Base Model for ComplexPicker Designer
    /// 
    /// Example:
    /// ------------------------------------------------------
    /// 
    /// public class AlertCategoryPickerDesigner : ComplexPickerDesigner<DTO_AlertPropertyCategory>
    ///{
    ///    public override string GetPickerLabel(DTO_AlertPropertyCategory item) => item?.Description;
    /// 
    ///    public override string GetReturnKey(DTO_AlertPropertyCategory item) => item?.Description;
    ///}
    /// 
    /// </summary>
    public abstract class ComplexPickerDesigner<TSource>
    {
        private readonly Picker Picker;

        public List<TSource> Source { get; private set; }

        public EmptyElement Empty { get; set; }

        public abstract string GetPickerLabel(TSource item);

        public abstract string GetReturnKey(TSource item);

        /* ************************************************************************************************* */

        private Dictionary<string, TSource> reverseDictionary;

        /* ************************************************************************************************* */

        private ComplexPickerDesigner()
        {

        }

        /// <summary>
        /// This is the only usable constructor. The picker is fixed for the lifetime of the object,
        /// and the reverse dictionary starts empty.
        /// </summary>
        public ComplexPickerDesigner(Picker picker) : this()
        {
            Picker = picker;
            reverseDictionary = new Dictionary<string, TSource>();
        }

        /* ************************************************************************************************* */


        public void InitializePicker(List<TSource> source, bool selectFirst = false)
        {
            // A null source keeps the previously stored Source, so calling with null re-renders
            // the last list.
            if (source != null)
            {
                Source = source;
            }

            reverseDictionary.Clear();

            Picker.Items.Clear();

            if (Empty != null)
            {
                Picker.Items.Add(Empty.Key);
            }

            if (Source != null)
            {
                foreach (var item in Source)
                {
                    var lbl = GetPickerLabel(item);
                    // Duplicate labels are all added to the picker, but only the first object with
                    // a given label goes into the dictionary.
                    if (!reverseDictionary.ContainsKey(lbl))
                        reverseDictionary.Add(lbl, item);
                    Picker.Items.Add(lbl);
                }

                // Selection happens only when a Source exists. When Empty is set, index 0 is the
                // empty row, not the first item.
                if (selectFirst)
                {
                    SelectFirst();
                }
            }
        }
        /// <summary>
        /// Selects index 0, whatever row occupies it.
        /// </summary>
        public void SelectFirst()
        {
            Picker.SelectedIndex = 0;
        }

        /* ************************************************************************************************* */
    }

}
