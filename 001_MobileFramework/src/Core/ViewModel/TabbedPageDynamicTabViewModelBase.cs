/*
 * A base view model for one tab page inside a tabbed container, tracking whether the tab can be
 * edited and whether its required fields are filled. Its editable state starts from the
 * container's read-only flag. IsFilledOutBefore later re-derives that state by asking the
 * container whether the earlier tabs validate, unless the container is read-only or the tab is
 * locked. Binding goes through the manager base class. A merge flag chosen in BindData is stored
 * and then passed into the subclass's three-argument ApplyBindingSourceData.
 */
using MobileFramework.Validate;
using Xamarin.Forms;

namespace MobileFramework.Core.ViewModel
{
    public abstract class TabbedPageDynamicTabViewModelBase<TPage, TViewModel, DTO> : ManagerViewModelBase<TPage, DTO>, IDynamicTabViewModel where TPage : Page where TViewModel : ITabbedPageViewModel
    {

        /**
         * VALIDATOR
         * 
         */
        protected readonly FilledOutValidator FilledOutValidator;

        /* ************************************************************************************************* */

        /**
         * BINDING PROPEIRTIES
         * 
         */
        public bool IsReadOnly
        {
            get => BindingGet<bool>();
            protected set => BindingSet(value);
        }
        public bool IsWritable
        {
            get => BindingGet<bool>();
            protected set => BindingSet(value);
        }
        public bool IsLocked
        {
            get => BindingGet<bool>();
            protected set
            {
                // Locking forces the tab to be non-writable and read-only. Unlocking leaves
                // IsWritable and IsReadOnly as they are.
                if (value)
                {
                    IsWritable = false;
                    IsReadOnly = true;
                }
                BindingSet(value);
            }
        }

        /* ************************************************************************************************* */

        public TViewModel Container { get; private set; }

        /// <summary>
        /// Hides the inherited TabIndex. It holds the page's TabIndex captured at construction,
        /// which is the value the container compares against limits.
        /// </summary>
        public new int TabIndex { get; protected set; }


        public bool IsFilledOut { get; protected set; }

        /* ************************************************************************************************* */

        public TabbedPageDynamicTabViewModelBase(TPage page, TViewModel container) : base(page, FormActionType.Undefind)
        {
            FilledOutValidator = new FilledOutValidator();

            // Merge is the default until BindData runs; the parameterless BindData sets it to
            // false.
            merge = true;

            Container = container;
            TabIndex = page.TabIndex;

            IsReadOnly = container.IsReadOnly;
            IsWritable = !container.IsReadOnly;
        }

        /* ************************************************************************************************* */

        public void IsFilledOutBefore(int limitTabIndex)
        {
            if (Container.IsReadOnly)
            {
                // Se padre è in readonly
                return;
            }

            if (IsLocked)
            {
                // Se figlio è bloccato
                return;
            }

            // Example: with limitTabIndex 3, the container validates the tabs whose TabIndex is
            // below 3; if any of them fails, this tab becomes read-only.
            var status = Container.IsFilledOutBefore(limitTabIndex);

            IsWritable = status;
            IsReadOnly = !status;
        }

        public virtual bool ValidateFilledOut()
        {
            // The result is kept in IsFilledOut so it can be read later without validating again.
            IsFilledOut = FilledOutValidator.Validate();
            return IsFilledOut;
        }

        /* ************************************************************************************************* */

        public override void BindData() => BindData(false);

        public void BindData(bool automerge)
        {
            // The flag is stored first, so any ApplyBindingSourceData call made during
            // base.BindData forwards this value.
            merge = automerge;
            base.BindData();
        }

        /* ************************************************************************************************* */

        protected bool merge;

        /// <summary>
        /// Bridges the base signature to the subclass's signature, supplying the stored merge flag.
        /// </summary>
        protected override void ApplyBindingSourceData(DTO data, FormActionType formAction) => ApplyBindingSourceData(data, merge, formAction);

        /* ************************************************************************************************* */

        protected abstract void ApplyBindingSourceData(DTO data, bool merge, FormActionType formAction);

        public abstract void UpdateCloseInputDTO<T>(T dto) where T : class;

        public virtual void SaveTemporaryData()
        {

        }


    }
}
