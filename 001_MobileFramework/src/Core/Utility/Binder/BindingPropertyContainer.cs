using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using MobileFramework.Core.Utility.Pickers;

namespace MobileFramework.Core.Utility.Binder
{
    /// <summary>
    /// Keyed property store with a dirty flag. Values are boxed as object, so a Get&lt;T&gt; whose
    /// T differs from the stored runtime type throws InvalidCastException at the cast.
    /// </summary>
    public class BindingPropertyContainer : IBindingPropertyContainer
    {
        /// <summary>
        /// Keys are property names, usually filled in by CallerMemberName. Values can be null.
        /// </summary>
        private readonly Dictionary<string, object> stock;

        /// <summary>
        /// Contenitore di proprietà da associare ad un ViewModel e relazionarli ad una
        /// DataRow di una Vista del DB (View).
        /// Ogni proprietà è trattata come un object, ciò la rende flessibile a gestire
        /// qualsiasi tipo di proprietà. In più, la capacità iniziale (capacity), non è
        /// limitata e viene ampliata se si aggiungono più proprietà di quelle specificate.
        /// </summary>
        public BindingPropertyContainer()
        {
            stock = new Dictionary<string, object>();
        }

        /// <summary>
        /// Contenitore di proprietà da associare ad un ViewModel e relazionarli ad una
        /// DataRow di una Vista del DB (View).
        /// Ogni proprietà è trattata come un object, ciò la rende flessibile a gestire
        /// qualsiasi tipo di proprietà. In più, la capacità iniziale (capacity), non è
        /// limitata e viene ampliata se si aggiungono più proprietà di quelle specificate.
        /// </summary>
        /// <param name="capacity">Capacità iniziale delle proprietà</param>
        public BindingPropertyContainer(Int32 capacity)
        {
            stock = new Dictionary<string, object>(capacity);
        }

        /// <summary>
        /// Proprietà intrinseca che serve a sapere se le proprietà sono state modificate
        /// </summary>
        /// <value>Stato delle proprietà, se SPORCO (IsDirty == TRUE) vuol dire che ci sono
        /// delle proprietà diverse dalla DataRow, altrimenti non ci sono modifiche.
        /// Usare FlushDirty() </value>
        public Boolean IsDirty { get; private set; }

        /// <summary>
        /// Metodo da usare quando si definisce una proprietà da mappare
        /// </summary>
        /// <param name="value">Valore da interpretare sotto forma di object</param>
        /// <param name="propertyName">Nome della proprietà.
        /// Lasciare il secondo operando <strong>così com'è</strong> in quanto grazie al
        /// Compiler di Microsoft e .NET in generale, il nome della proprietà viene
        /// già inserita implicitamente come valore di default del secondo operando:
        /// basta quindi omettere l'inserimento del parametro in fase di chiamata
        /// </param>
        public void Set<T>(T value, [CallerMemberName]String propertyName = "") => stock[propertyName] = value;

        /// <summary>
        /// Metodo da usare quando si definisce una proprietà da mappare
        /// </summary>
        /// <param name="picker">Selettore a cui traslare il valore</param>
        /// <param name="value">Valore da interpretare sotto forma di object</param>
        /// <param name="propertyName">Nome della proprietà.
        /// Lasciare il secondo operando <strong>così com'è</strong> in quanto grazie al
        /// Compiler di Microsoft e .NET in generale, il nome della proprietà viene
        /// già inserita implicitamente come valore di default del secondo operando:
        /// basta quindi omettere l'inserimento del parametro in fase di chiamata
        /// </param>
        public void Set<TSource>(PickerSupportBase<TSource> picker, Int32 value, [CallerMemberName]String propertyName = "")
        {
            // The picker gets the index before the store does, so the picker already holds the new
            // index when Set runs.
            picker.AttributeSelectedIndex = value;
            Set<Int32>(value, propertyName);
        }

        /// <summary>
        /// Metodo da usare quando si definisce una proprietà da mappare ed è importante che la vista
        /// risulti modificata (IsDirty = true)
        /// </summary>
        /// <param name="value">Valore da interpretare sotto forma di object</param>
        /// <param name="propertyName">Nome della proprietà.
        /// Lasciare il secondo operando <strong>così com'è</strong> in quanto grazie al
        /// Compiler di Microsoft e .NET in generale, il nome della proprietà viene
        /// già inserita implicitamente come valore di default del secondo operando:
        /// basta quindi omettere l'inserimento del parametro in fase di chiamata
        /// </param>
        public void SetAndDirty<T>(T value, [CallerMemberName]String propertyName = "")
        {
            // The old value is read through Get<T>, which stores default(T) for a missing key. So
            // on the first call the new value is compared with default(T): setting 0 on a fresh
            // Int32 key leaves the container clean, and setting 5 makes it dirty.
            CheckDirty(Get<T>(propertyName), value);
            Set<T>(value, propertyName);
        }

        /// <summary>
        /// Metodo da usare quando si definisce una proprietà da mappare ed è importante che la vista
        /// risulti modificata (IsDirty = true)
        /// </summary>
        /// <param name="picker">Selettore a cui traslare il valore</param>
        /// <param name="value">Valore da interpretare sotto forma di object</param>
        /// <param name="propertyName">Nome della proprietà.
        /// Lasciare il secondo operando <strong>così com'è</strong> in quanto grazie al
        /// Compiler di Microsoft e .NET in generale, il nome della proprietà viene
        /// già inserita implicitamente come valore di default del secondo operando:
        /// basta quindi omettere l'inserimento del parametro in fase di chiamata
        /// </param>
        public void SetAndDirty<TSource>(PickerSupportBase<TSource> picker, Int32 value, [CallerMemberName]String propertyName = "")
        {
            picker.AttributeSelectedIndex = value;
            // Reads the old index before the store is overwritten. Reversing these two lines would
            // always compare a value with itself and never mark the container dirty.
            CheckDirty(Get<Int32>(propertyName), value);
            Set<Int32>(value, propertyName);
        }

        /// <summary>
        /// Metodo da usare per ricevere il valore di una proprietà
        /// </summary>
        /// <returns>Valore dell'object</returns>
        /// <param name="propertyName">Nome della proprietà.
        /// Lasciare il secondo operando <strong>così com'è</strong> in quanto grazie al
        /// Compiler di Microsoft e .NET in generale, il nome della proprietà viene
        /// già inserita implicitamente come valore di default del secondo operando:
        /// basta quindi omettere l'inserimento del parametro in fase di chiamata
        /// </param>
        public T Get<T>([CallerMemberName]String propertyName = "")
        {
            // TryGetValue leaves value null for a missing key, so a missing key and a stored null
            // are handled the same way.
            stock.TryGetValue(propertyName, out Object value);

            // A stored null is replaced by the default and written back. For a value type T the
            // cast below then unboxes default(T) instead of throwing on null.
            if (value == null)
            {
                value = default(T);
                // This write-back means a read can add keys. Reading an unknown name creates it.
                Set<Object>(value, propertyName);
            }

            // The cast throws if the stored boxed type differs from T. For example, an Int32 read
            // as Int64 fails.
            return (T)value;
        }


        /// <summary>
        /// Metodo da usare per ricevere il valore di una proprietà
        /// </summary>
        /// <returns>Valore dell'object</returns>
        /// <param name="propertyName">Nome della proprietà.
        /// Lasciare il secondo operando <strong>così com'è</strong> in quanto grazie al
        /// Compiler di Microsoft e .NET in generale, il nome della proprietà viene
        /// già inserita implicitamente come valore di default del secondo operando:
        /// basta quindi omettere l'inserimento del parametro in fase di chiamata
        /// </param>
        public T Get<T>(T defaultValue, [CallerMemberName]String propertyName = "")
        {
            // Same lookup as Get<T>, but the caller's defaultValue is used and stored when the
            // value is missing or null.
            stock.TryGetValue(propertyName, out Object value);

            if (value == null)
            {
                value = defaultValue;
                Set<Object>(value, propertyName);
            }

            return (T)value;
        }

        /// <summary>
        /// Only ever sets IsDirty to true. A later write back to the original value does not clear
        /// it; only Dirty(false) or FlushDirty does.
        /// </summary>
        private void CheckDirty<T>(T oldvalue, T value)
        {
            // Both null counts as unchanged. One null and one not null counts as changed, and
            // Equals is never called on null.
            if (oldvalue == null && value == null) return;
            if (oldvalue == null && value != null)
            {
                IsDirty = true;
                return;
            }
            if (oldvalue != null && value == null)
            {
                IsDirty = true;
                return;
            }
            // Se oldvalue e value sono diversi (per riferimento o per contenuto)
            // le proprietà risultano modificate
            if (!value.Equals(oldvalue)) IsDirty = true;
        }

        /// <summary>
        /// Render sporchi o puliti tutti i dati nel Binder
        /// </summary>
        /// <param name="value"></param>
        public void Dirty(Boolean value = true)
        {
            // Sets the flag directly, with no comparison of values.
            IsDirty = value;
        }

        /// <summary>
        /// Pulisce lo stato IsDirty
        /// </summary>
        public void FlushDirty()
        {
            IsDirty = false;
        }
    }
}
