/*
 * A base view model for one list row that wraps an entity together with the view model owning the
 * list. Replacing Entity raises a change notification, while ParentViewModel and IsValid are plain
 * properties that notify nothing.
 */
using MobileFramework.Core.ViewModel;

namespace MobileFramework.Core.Utility.ListView
{
    public abstract class EntityListItemViewModel<MyEntity, MyParentViewModel> : ViewModelBase
    {
        private MyEntity _entity;
        public MyEntity Entity
        {
            get => _entity;
            set
            {
                _entity = value;
                OnPropertyChanged(nameof(Entity));
            }
        }

        public MyParentViewModel ParentViewModel { get; set; }

        public bool IsValid { get; set; }

        public EntityListItemViewModel(MyEntity entity, MyParentViewModel parentViewModel)
        {
            Entity = entity;
            ParentViewModel = parentViewModel;
        }
    }
}
