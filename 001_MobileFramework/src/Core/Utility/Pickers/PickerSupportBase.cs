using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;

namespace MobileFramework.Core.Utility.Pickers
{

    /// <summary>
    /// PickerSupportPublicSetter
    /// AttributeSelectedIndex
    /// 
    /// TSource es. DTO_Comune
    /// 
    /// public class ComunePickerSupport : PickerSupportBase<DTO_Comune>
    /// {
    ///     public override string GetReturnKey(DTO_Profession item) => item?.ProfessionCode;
    ///     public override string GetPickerLabel(DTO_Profession item) => item?.ProfessionDescription;
    /// }
    /// 
    /// </summary>
    /// 
    public abstract class PickerSupportBase<TSource> : MvvmHelpers.ObservableObject, IPickerSupport<TSource>
    {
        /// <returns>Elemento da mostarare nel picker</returns>
        public abstract string GetPickerLabel(TSource item);

        /// <returns>Codice di riferimento univoco tra configurazione e web per avere poi il dto</returns>
        public abstract string GetReturnKey(TSource item);

        /// <summary>
        /// Keeps the caller's list by reference. InitializeItems(null) clears it in place, which
        /// also empties the caller's list.
        /// </summary>
        public List<TSource> Source { get; private set; }

        /// <summary>
        /// Elenco degli items da mostrare (come lblItemName)
        /// </summary>
        public List<string> Items { get; private set; }

        /// <summary>
        /// DTO_Empty da mostrare come primo elemento nell'elenco
        /// </summary>
        public TSource Empty { get; set; }

        /// <summary>
        /// Picker da collegale a LinkPickerWithName (opzionale)
        /// </summary>
        public Picker LinkePickerWithName { get; set; }

        public int AttributeSelectedIndex { get; set; }

        public bool AttributeVisible { get; set; }

        public bool AttributeEnabled { get; set; }

        public PickerSupportBase() : base()
        {
            Items = new List<string>();
        }

        public PickerSupportBase(List<TSource> source) : this()
        {
            Items = new List<string>();
            InitializeItems(source);
        }

        /// <summary>
        /// Inizializza gli items con l'elenco DTO, inserendo Empty in testa
        /// </summary>
        public void InitializeItems(List<TSource> source)
        {
            // Se source non è null lo usa
            if (source != null)
            {
                Source = source;
            }
            // Se invece è null svuota quella già caricata
            else if (Source != null)
            {
                Source.Clear();
            }

            // Reset on every rebuild so an old index never points into the new list.
            AttributeSelectedIndex = -1;

            Items.Clear();

            // Empty is shown first, so Items index equals Source index + 1 when Empty is set.
            if (Empty != null)
            {
                string label = GetPickerLabel(Empty);
                Items.Add(label);
            }

            if (Source != null)
            {
                foreach (var item in Source)
                {
                    string label = GetPickerLabel(item);
                    Items.Add(label);
                }
            }

            if (LinkePickerWithName != null)
            {
                LinkePickerWithName.Items.Clear();
                if (Items != null && Items.Count > 0)
                {
                    foreach (var item in Items)
                    {
                        LinkePickerWithName.Items.Add(item);
                    }

                    // A single entry is selected through AttributeSelectedIndex; with Empty set,
                    // that entry is the Empty row. With more entries the linked picker's selection
                    // is cleared.
                    if (LinkePickerWithName.Items.Count == 1)
                    {
                        // Se ce n'è uno solo lo seleziona
                        AttributeSelectedIndex = 0;
                    }
                    else
                    {
                        // torna a no selezione
                        LinkePickerWithName.SelectedIndex = -1;
                    }
                }
                else
                {
                    LinkePickerWithName.SelectedIndex = -1;
                }
            }
        }

        /// <summary>
        /// Maps a picker index to a source element. With Empty set, 0 returns Empty and 3 returns
        /// Source[2]. Negative or past-the-end indexes return default. Source must be loaded unless
        /// the index is negative or resolves to Empty.
        /// </summary>
        public TSource SourceElementAt(int index)
        {
            if (index < 0)
            {
                return default;
            }

            if (Empty != null)
            {
                // Se c'era empty sottrae e se index è 0 c'era empty
                if (index == 0)
                {
                    return Empty;
                }
                index--;
            }

            if (index >= Source.Count)
            {
                return default;
            }
            return Source.ElementAt(index);
        }

        public TSource SourceElementSelected => SourceElementAt(AttributeSelectedIndex);

        /// <summary>
        /// When Empty is set, index 0 is the placeholder and does not count as a selection.
        /// </summary>
        public bool IsSelected
        {
            get
            {
                if (Empty != null)
                {
                    // Se Empty c'è index 0 è su Empty
                    return AttributeSelectedIndex > 0;
                }
                return AttributeSelectedIndex >= 0;
            }
        }

        /// <summary>
        /// Counts Source only; the Empty row is never included.
        /// </summary>
        public bool HasItems
        {
            get
            {
                if (Source == null)
                {
                    return false;
                }
                return Source.Count() > 0;
            }
        }

        /// <summary>
        /// E' possibile cercare un elemento Source (Dto).
        /// Se lo trova ritorna l' index e l'istanza.
        /// Se non lo trova ritorna null e -1.
        /// </summary>
        /// <param name="match">Lambda predicate</param>
        /// <returns>PickerFindResult<TSource></returns>
        public PickerFindResult<TSource> Find(Predicate<TSource> match)
        {
            if (Source == null)
            {
                return new PickerFindResult<TSource>() { SelectionIndex = -1 };
            }

            var result = new PickerFindResult<TSource>()
            {
                SelectionIndex = Source.FindIndex(match)
            };

            // A miss leaves SelectionIndex at -1 and Element at default.
            if (result.SelectionIndex >= 0 && result.SelectionIndex < Source.Count)
            {
                result.Element = Source.ElementAt(result.SelectionIndex);
                if (Empty != null)
                {
                    // Shifted so the result is a picker index: with Empty set, Source[2] is
                    // reported as 3.
                    result.SelectionIndex++;
                }
            }

            return result;
        }
    }

    /// <summary>
    /// Setters are internal, so only this assembly fills the result.
    /// </summary>
    public class PickerFindResult<TSource>
    {
        public int SelectionIndex { get; internal set; }

        public TSource Element { get; internal set; }
    }

}
