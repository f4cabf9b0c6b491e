/*
 * Base view model for a form page that works on a single DTO. SourceData holds that object; when
 * Autobind is set, assigning it calls BindData, which runs ApplyBindingSourceData with the stored
 * FormAction through AppEngine.AsyncAction and then calls FlushBindingDirty.
 */
using System;
using Xamarin.Forms;
using MobileFramework.Engine;

namespace MobileFramework.Core.ViewModel
{
    public abstract class ManagerViewModelBase<TPage, DTO> : ContentPageViewModelBase<TPage> where TPage : Page
    {
        public ManagerViewModelBase(TPage page, DTO source, FormActionType formAction, bool autobind) : this(page, formAction)
        {
            SourceData = source;
            Autobind = autobind;
        }

        /// <summary>
        /// FormAction keeps its default value when this constructor is used.
        /// </summary>
        public ManagerViewModelBase(TPage page, DTO source, bool autobind) : base(page) 
        {
            SourceData = source;
            Autobind = autobind;
        }

        public ManagerViewModelBase(TPage page, FormActionType formAction) : base(page) 
        {
            this.FormAction = formAction;
        }

        private DTO sourceData;
        /// <summary>
        /// Only a subclass can replace the source, and while Autobind is true each assignment binds
        /// again.
        /// </summary>
        public DTO SourceData
        {
            get => sourceData;
            protected set
            {
                this.sourceData = value;
                if (this.Autobind) 
                {
                    BindData();
                }
            }
        }

        public bool Autobind { get; protected set; }
        public readonly FormActionType FormAction;
        protected abstract void ApplyBindingSourceData(DTO data,FormActionType formAction);

        /// <summary>
        /// Errors from ApplyBindingSourceData are logged with the concrete type name and do not
        /// reach the caller, and FlushBindingDirty is skipped when one occurs.
        /// </summary>
        public virtual void BindData()
        {
            logger.Info(() => "Binding data from SourceData");
            AppEngine.AsyncAction(() => {
                try
                {
                    ApplyBindingSourceData(sourceData,this.FormAction);
                    this.FlushBindingDirty();
                }
                catch (Exception ex)
                {
                    logger.Error(() => $"Error in ApplyBindingSourceData of {GetType().Name}", ex, true);
                }
            });
        }

    }
}
