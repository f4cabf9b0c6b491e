/*
 * Displays and acts on a single push message in the message list. The constructor copies the
 * entity's read and image-viewed state into bindable flags and prepares an optional remote image.
 * The delete, read and open-full-size commands hand work to the push message manager. Each command
 * re-derives the flags from the entity, or removes the row from the parent list, once the
 * manager's callback runs. The delete and read commands use a double-click guard that is set
 * before the asynchronous call and cleared only inside its callback.
 */
using System;
using MobileFramework.Configuration;
using MobileFramework.Core.Utility.ListView;
using MobileFramework.Database.Entity.v2;
using MobileFramework.Engine;
using Xamarin.Forms;

namespace MobileFramework.Core.StandardPage.Push
{
    public class MessageListItem : EntityListItemViewModel<MessageEntity, MessageListViewModel>
    {
        public MessageListItem(MessageEntity entity, MessageListViewModel parentViewModel) : base(entity, parentViewModel)
        {
            // The trash control is visible only when AppPlatform.Android is true.
            ShowTrash = AppPlatform.Android;
            // The delivery time is shown in the device's local time zone.
            LocalDelivery = entity.Delivery.ToLocalTime();
            BackgroundColor = Designer.WindowsBackgroundColor;
            ApplyStatus();
            ApplyImageView();

            // A blank or missing URL leaves ShowImage false. A relative or malformed URL makes the
            // Uri constructor throw a UriFormatException.
            if (!String.IsNullOrWhiteSpace(entity.ImageUrl))
            {
                ImageUri = new Uri(entity.ImageUrl);
                // The image is cached for seven days, so a reopened list can reuse a downloaded
                // copy.
                ImageSource = new UriImageSource
                {
                    Uri = ImageUri,
                    CacheValidity = TimeSpan.FromDays(7),
                    CachingEnabled = true
                };
                ShowImage = true;
            }
        }

        // Bindings
        public bool StatusRead
        {
            get => BindingGet<bool>();
            set => BindingSet(value);
        }

        public bool StatusToRead
        {
            get => BindingGet<bool>();
            set => BindingSet(value);
        }

        public bool ShowTrash
        {
            get => BindingGet<bool>();
            set => BindingSet(value);
        }

        public DateTime LocalDelivery
        {
            get => BindingGet<DateTime>();
            set => BindingSet(value);
        }

        public Color BackgroundColor
        {
            get => BindingGet<Color>();
            set => BindingSet(value);
        }

        public bool ShowImage
        {
            get => BindingGet<bool>();
            set
            {
                BindingSet(value);
                OnPropertyChanged();
            }
        }

        public Uri ImageUri
        {
            get => BindingGet<Uri>();
            set
            {
                BindingSet(value);
                OnPropertyChanged();
            }
        }

        public ImageSource ImageSource
        {
            get => BindingGet<ImageSource>();
            set
            {
                BindingSet(value);
                OnPropertyChanged();
            }
        }

        public bool ImageViewed
        {
            get => BindingGet<bool>();
            set => BindingSet(value);
        }

        // Commands
        public Command DeleteMessageCommand => BindedCommand<MessageListItem>(item =>
        {
            // The DoubleClick guard drops taps that arrive while an earlier action is still in
            // progress.
            if (item == null) return;
            if (DoubleClick()) return;
            
            appEngine.PushMessageManager.LocalMessageMarkDeletedAsync(item.Entity.Uuid, (entity, deleted) =>
            {
                // The row stays in the list when the manager reports that nothing was deleted. The
                // guard is released in either case.
                if (item != null && deleted)
                {
                    ParentViewModel.SearchList.Remove(item);
                }

                DoubleClickOff();
            });
        });

        void ApplyStatus()
        {
            // A message counts as read whenever Entity.Read has any value. StatusToRead is always
            // the opposite, so exactly one of the two status visuals applies.
            StatusRead = Entity.Read != null;
            StatusToRead = !StatusRead;
        }

        public Command ReadMessageCommand => BindedCommand<MessageListItem>(item =>
        {
            if (item == null) return;
            if (DoubleClick()) return;
            // An already-read message only refreshes its flags. No call is made to the manager.
            if (!item.StatusRead)
            {
                appEngine.PushMessageManager.RegisterAsReadAsync(item.Entity, () =>
                {
                    // The flags are re-derived from the entity after the manager finishes
                    // registering the read.
                    ApplyStatus();
                    DoubleClickOff();
                });    
            }
            else
            {
                ApplyStatus();
                DoubleClickOff();
            }
        });

        void ApplyImageView()
        {
            ImageViewed = Entity.ImageView != null;
        }

        public Command OpenFullSizeCommand => BindedCommand<MessageListItem>(item =>
        {
            if (item == null) return;
            // The modal page opens right away and does not wait for the image-view registration to
            // complete.
            DoubleClickAutoOff(() =>
            {
                if (!item.ImageViewed)
                {
                    appEngine.PushMessageManager.RegisterImageViewAsync(item.Entity, () =>
                    {
                        ApplyImageView();
                        // ApplyStatus runs again here because registering an image view can change
                        // the message's read state as held on the entity.
                        ApplyStatus();
                    });    
                }
                
                appEngine.Navigation.GoToModal(() => new MessageFullSizePage(item));
            });

        });
    }
}
