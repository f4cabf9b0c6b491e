using System;
using System.Diagnostics.CodeAnalysis;
using MobileFramework.Core.ViewModel;

namespace MobileFramework.Core.Utility.Binder
{
    /// <summary>
    /// Binder che consente di cliccare un campo di input per impostare un separatore di decimali e
    /// di migliaia.
    /// </summary>
    public class DecimalBinder : BinderBase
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
        /// Inizializza il Binder senza un valore di default e riferimento ad un viewModel, utile
        /// per settare SQLDirtyIfChange = true nel ViewModel relativo
        /// </summary>
        public DecimalBinder(ViewModelBase viewModel = null)
        {
            IsEnabled = true;
            ParentViewModel = viewModel;
            DirtyEnabled = viewModel != null;
        }
        
        /// <summary>
        /// Inizializza il Binder con un valore di default, utile in fase di caricamento dei
        /// dati direttamente dalla classe che li contiene
        /// </summary>
        /// <param name="value">Valore da aggiungere nel DecimalBinder</param>
        /// <param name="viewModel">ViewModel principale che ha in seno il DecimalBinder, utile per
        /// settare SQLDirtyIfChange = true nel ViewModel relativo</param>
        public DecimalBinder( Decimal? value, ViewModelBase viewModel = null) : this(viewModel)
        {
            Value = value;
        }
        
        /// <summary>
        /// Inizializza il Binder con un testo di default contenente il valore
        /// </summary>
        /// <param name="text">Valore da aggiungere nel DecimalBinder</param>
        /// <param name="viewModel">ViewModel principale che ha in seno il DecimalBinder, utile per
        /// settare SQLDirtyIfChange = true nel ViewModel relativo</param>
        public DecimalBinder( String text, ViewModelBase viewModel = null) : this(viewModel)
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
        public Action<Decimal?, String, Boolean, Boolean> OnChange { private get; set; }
        
        public Decimal? MinimumValue { get; set; }
        public Decimal? MaximumValue { get; set; }
        
        /// <summary>
        /// Valore da gestire
        /// </summary>
        public Decimal? Value {
            get
            {
                try
                {
                    // Parsing uses Convert.ToDecimal with the current culture. For example, "1,5"
                    // is 1.5 under an Italian culture. Unparsable text is logged and read as null.
                    if (base.HasValue) { return Convert.ToDecimal(Text); }
                }
                catch (Exception exception) { logger.Warn(() => $"This is a not valid decimal number: '{Text}'", exception); }
                return null;
            }
            set
            {
                // Converts with the current culture, so the value's own ToString reads back with
                // the same separator.
                Text = value.HasValue ? value.ToString() : "";
            }
        }

        /// <returns>TRUE se il valore contenuto nel testo è un decimale (1.555 , 13.44)</returns>
        public override Boolean HasValue => Value != null;

        /// <summary>
        /// Gestisce l'evento OnChange del text
        /// </summary>
        /// <param name="text">Testo contenuto nella proprietà Text</param>
        protected override void OnTextChange(String text)
        {
            try
            {
                Decimal? value = this.Value;
                // Text that does not parse is treated as empty, the same as blank text, so it
                // passes when EmptyValid is true.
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
                        // Both bounds are inclusive. With a minimum of 0 and a maximum of 10, both
                        // 0 and 10 are valid.
                        if (MinimumValue != null) IsValid = IsValid && !(value < MinimumValue);
                        if (MaximumValue != null) IsValid = IsValid && !(value > MaximumValue);
                    }
                }
                this.IsValid = IsValid;
                // The parent is marked only for valid input, and it is marked again on every valid
                // change, even when the text is unchanged.
                if(this.IsValid && DirtyEnabled && this.ParentViewModel != null)
                    this.ParentViewModel.BindingDirty(true);
                // OnChange also fires for invalid input. Its arguments are value, text, empty and
                // valid.
                this.OnChange?.Invoke(value, text, IsEmptyValue, this.IsValid);
            }
            catch (Exception exception)
            {
                // Errors are logged and not rethrown, so a faulty OnChange handler cannot break
                // text entry.
                logger.Error(() => $"Error in OnTextChange event of " + this.GetType().Name, exception, true);
            }
        }
    }
}
