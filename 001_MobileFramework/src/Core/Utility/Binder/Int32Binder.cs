using System;
using System.Diagnostics.CodeAnalysis;
using MobileFramework.Core.ViewModel;

namespace MobileFramework.Core.Utility.Binder
{
    /// <summary>
    /// Binder che consente di gestire un campo di input per un valore intero.
    /// </summary>
    public class Int32Binder : BinderBase
    {
        /// <summary>
        /// ViewModel parent che consente di impostare dei flag nel momento in cui viene cambiata
        /// l'informazione della DataRow
        /// </summary>
        public readonly ViewModelBase ParentViewModel;
        /// <summary>
        /// Lascia abilitato il Binding con SQLDirtyIfChange se non c'è attualmente nessun valore ma ci si
        /// aspetta che il valore venga impostato anche subito dopo aver chiamato Load()
        /// </summary>
        public Boolean EmptyValid { get; set; } = true;
        /// <summary>
        /// The last text seen. It suppresses repeat dirty marks when the same text is raised again.
        /// </summary>
        private String textBefore;

        /// <summary>
        /// Inizializza il Binder senza un valore di default e riferimento ad un viewModel, utile
        /// per settare SQLDirtyIfChange = true nel ViewModel relativo
        /// </summary>
        public Int32Binder(ViewModelBase viewModel = null)
        {
            IsEnabled = true;
            ParentViewModel = viewModel;
            DirtyEnabled = viewModel != null;
        }
        
        /// <summary>
        /// Inizializza il Binder con un valore di default, utile in fase di caricamento dei
        /// dati direttamente dalla classe che li contiene
        /// </summary>
        /// <param name="value">Valore da aggiungere nell'Int32Binder</param>
        /// <param name="viewModel">ViewModel principale che ha in seno l'Int32Binder, utile per
        /// settare SQLDirtyIfChange = true nel ViewModel relativo</param>
        public Int32Binder(Int32? value, ViewModelBase viewModel = null) : this(viewModel)
        {
            Value = value;
        }
        
        /// <summary>
        /// Inizializza il Binder con un testo di default contenente il valore
        /// </summary>
        /// <param name="text">Valore da aggiungere nell'Int32Binder</param>
        /// <param name="viewModel">ViewModel principale che ha in seno l'Int32Binder, utile per
        /// settare SQLDirtyIfChange = true nel ViewModel relativo</param>
        public Int32Binder( String text, ViewModelBase viewModel = null) : this(viewModel)
        {
            Text = text;
        }

        /// <summary>
        /// Consente di far scattare il cambiamento delle proprietà del ViewModel quando un campo viene modificato
        /// </summary>
        public Boolean DirtyEnabled { get; set; }

        /// <summary>
        /// Event handler per la gestione del cambiamento del valore per questo binder
        /// </summary>
        public Action<Int32?, String, Boolean, Boolean> OnChange { private get; set; }
        
        public Nullable<Int32> MinimumValue { get; set; }
        public Nullable<Int32> MaximumValue { get; set; }
        
        /// <summary>
        /// Valore da gestire
        /// </summary>
        public Int32? Value {
            get
            {
                try
                {
                    // Convert.ToInt32 rejects decimals and values outside the Int32 range. For
                    // example, "3000000000" overflows, is logged, and is read as null.
                    if (base.HasValue) { return Convert.ToInt32(Text); }
                }
                catch (Exception exception) { logger.Warn(() => $"This is a not valid int number: '{Text}'", exception); }
                return null;
            }
            set
            {
                Text = value.HasValue ? value.ToString() : "";
            }
        }

        /// <returns>TRUE se il valore contenuto nel testo è un intero (1555 , 1344)</returns>
        public override Boolean HasValue => Value != null;

        /// <summary>
        /// Gestisce l'evento OnChange del text
        /// </summary>
        /// <param name="text">Testo contenuto nella proprietà Text</param>
        protected override void OnTextChange(String text)
        {
            try
            {
                Int32? value = this.Value;
                Boolean IsEmptyValue = !value.HasValue;
                Boolean IsValid = true;
                if (IsEmptyValue)
                {
                    if (!EmptyValid) IsValid = false;
                }
                else if (value != null)
                {
                    if (MinimumValue != null || MaximumValue != null)
                    {
                        // Both bounds are inclusive, the same as in DecimalBinder.
                        if (MinimumValue != null) IsValid = IsValid && !(value < MinimumValue);
                        if (MaximumValue != null) IsValid = IsValid && !(value > MaximumValue);
                    }
                }
                this.IsValid = IsValid;

                // Unlike DecimalBinder, this marks the parent even for invalid input, but only
                // when the text actually differs from the previous text.
                if ( DirtyEnabled && this.ParentViewModel != null && text != textBefore) this.ParentViewModel.BindingDirty(true);
                // Updated after the dirty check so that the comparison uses the previous text.
                textBefore = text;
                this.OnChange?.Invoke(value, text, IsEmptyValue, this.IsValid);
            }
            catch (Exception exception)
            {
                // Errors are logged and not rethrown, so a failing OnChange handler does not
                // interrupt input.
                logger.Error(() => $"Error in OnTextChange event of " + this.GetType().Name, exception, true);
            }
        }
    }
}
