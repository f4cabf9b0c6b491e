/*
 * Base view model for paged, filterable list pages. Data arrives as a list of DTO objects,
 * BuildListItem turns each one into a TListItem row, and the rows are collected in SearchList; the
 * paging footer values are then derived from the row count and the server total. Subclasses
 * implement LoadData to fetch the current page, for example through StandardDoPostAsyncWithPaging.
 * The footer commands change CurrentPage, set BookingReload to hide the list, and call LoadData
 * again. Opening or closing the filter panel toggles IsFilterOpened, the create button and
 * pull-to-refresh together, and selects matching icon glyphs.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using MobileFramework.Engine;
using MobileFramework.Engine.Service;
using MobileFramework.Http;
using MobileFramework.Http.Input.DTO;
using MobileFramework.Http.Output.DTO;
using MobileFramework.Localization;
using Xamarin.Forms;

namespace MobileFramework.Core.ViewModel
{
    public abstract class ListViewModelBase<TPage, TListItem, DTO> : ContentPageViewModelBase<TPage>, IListViewFooterModel, IListViewModel, IListViewFilterModel, IOnAppearingFirstTime where TPage : ContentPage
    {

        /// <summary>
        /// While true, ShowListView is false, which hides the list during a page change or refresh
        /// until the flag is cleared, as ResetSearchData(false) does.
        /// </summary>
        private bool _bookingReload = false;

        /// <summary>
        /// Cleared in each branch of the StandardDoPostAsyncWithPaging callback.
        /// </summary>
        private bool _loadInProgress = false;
        public ObservableCollection<TListItem> SearchList { get; set; } = new ObservableCollection<TListItem>();

        /// <summary>
        /// Builds rows through SetupData inside the constructor, so a subclass's BuildListItem and
        /// OnDataChange run before that subclass's own constructor body.
        /// </summary>
        public ListViewModelBase(TPage page, List<DTO> data) : this(page)
        {
            SetupData = data;
        }

        public ListViewModelBase(TPage page) : base(page)
        {
            SetupFilterIcon();
        }

        #region ListViewModel implementation

        /// <summary>
        /// The setter also raises a change notification for ShowListView, because that value
        /// depends on this flag.
        /// </summary>
        public bool BookingReload
        {
            get => _bookingReload;
            set
            {
                _bookingReload = value;
                OnPropertyChanged(nameof(BookingReload));
                OnPropertyChanged(nameof(ShowListView));
            }
        }
        public bool LoadInProgress
        {
            get => _loadInProgress; set
            {
                _loadInProgress = value;
                OnPropertyChanged(nameof(LoadInProgress));
            }
        }

        /// <summary>
        /// True only when no reload is pending and Data holds at least one entry; Data counts DTOs,
        /// not built rows.
        /// </summary>
        public bool ShowListView => !_bookingReload && this.Data != null && this.Data.Count > 0;
        public List<DTO> Data { get; private set; }
        /// <summary>
        /// Replaces Data, rebuilds SearchList and reports the row count to OnDataChange. The index
        /// passed to BuildListItem counts only the rows kept so far: if it returns null for the
        /// second of three DTOs, the third is built with index 1 and OnDataChange receives 2. Any
        /// exception, a null list included, is logged; the rows built so far stay, and OnDataChange
        /// is skipped.
        /// </summary>
        protected List<DTO> SetupData
        {
            set
            {
                try
                {
                    this.Data = value;
                    this.SearchList.Clear();
                    int i = 0;
                    foreach (var item in Data)
                    {
                        var row = BuildListItem(item, i);
                        if (row != null)
                        {
                            SearchList.Add(row);
                            ++i;
                        }
                    }
                    OnPropertyChanged(nameof(SearchList));
                    OnPropertyChanged(nameof(ShowListView));
                    logger.Debug(() => "OnDataChange action");
                    
                    OnDataChange(this.Data, i);
                }
                catch (Exception ex)
                {
                    logger.Error(() => "Error setup search data", ex);
                }
            }
        }
        /// <summary>
        /// Builds rows the same way as SetupData, but for any item type and with a builder supplied
        /// by the caller. Data is left untouched and OnDataChange is not called, so ShowListView
        /// still depends on the previous Data.
        /// </summary>
        public void SetupDataX<T>(List<T> data, Func<T, int, TListItem> builder)
        {
            try
            {
                this.SearchList.Clear();
                int i = 0;
                foreach (var item in data)
                {
                    var row = builder.Invoke(item, i);
                    if (row != null)
                    {
                        SearchList.Add(row);
                        ++i;
                    }
                }
                OnPropertyChanged(nameof(SearchList));
                OnPropertyChanged(nameof(ShowListView));
            }
            catch (Exception ex)
            {
                logger.Error(() => "Error setup search data", ex);
            }
        }
        /// <summary>
        /// A non-null argument sets the reload field directly, so notifications are raised for
        /// SearchList and ShowListView but not for BookingReload. Data holds the same reference
        /// that was given to SetupData, so clearing it also empties that caller's list.
        /// </summary>
        public void ResetSearchData(bool? bookingReload = null)
        {
            if (bookingReload != null)
            {
                this._bookingReload = (bool)bookingReload;
            }
            this.Data?.Clear();
            this.SearchList?.Clear();
            OnPropertyChanged(nameof(SearchList));
            OnPropertyChanged(nameof(ShowListView));
        }
        protected void SetupSearchDataAndPagingX(List<DTO> data, int? total = null)
        {
            InnerSetupSearchDataAndPaging(data, total);
        }
        /// <summary>
        /// Setter-only shortcut that takes a server list response and feeds its Data and Total into
        /// the same paging setup as SetupSearchDataAndPagingX.
        /// </summary>
        protected ListOutputDTOBase<DTO> SetupSearchDataAndPaging
        {
            set
            {
                InnerSetupSearchDataAndPaging(value.Data, value.Total);
            }
        }
        /// <summary>
        /// Sets the rows first, then derives the footer values. A missing total is treated as a
        /// complete list, so the row count is used instead.
        /// </summary>
        private void InnerSetupSearchDataAndPaging(List<DTO> data, int? total = null)
        {
            this.SetupData = data;

            this.CurrentTotalElement = total ?? data.Count;
            this.CurrentPageElement = data.Count;

            // All rows fit on one page. A total of 7 with 7 rows received gives 1 page showing
            // elements 1 to 7, and a total of 0 gives first and last element 0. CurrentPage is
            // reset to 1.
            if (CurrentTotalElement <= CurrentPageElement)
            {
                this.Pages = 1;
                this.CurrentPage = 1;
                this.CurrentPageFirstElement = CurrentTotalElement > 0 ? 1 : 0;
                this.CurrentPageLastElement = CurrentTotalElement;
            }
            else
            {
                // Rounds the page count up and numbers elements from 1. With a total of 25,
                // PageSize 10, 10 rows received and CurrentPage 2: Pages is 25/10 = 2, raised to 3
                // because 20 < 25; first is (2-1)*10 = 10, last is 10 + 10 = 20, and first then
                // becomes 11, so the footer shows 11-20 of 25. A PageSize of 0 throws on this
                // division.
                this.Pages = CurrentTotalElement / PageSize;
                if (this.Pages * PageSize < CurrentTotalElement)
                    this.Pages++;

                CurrentPageFirstElement = ((CurrentPage - 1) * PageSize);
                CurrentPageLastElement = CurrentPageFirstElement + (this.CurrentPageElement < PageSize ? this.CurrentPageElement : PageSize);
                CurrentPageFirstElement++;
            }
        }

        /// <summary>
        /// Writes the current page window into the request filter; for example, CurrentPage 3 with
        /// PageSize 10 gives Skip 20 and Take 10.
        /// </summary>
        protected void ApplyPaging(PageableInputDTOBase filter)
        {
            filter.Take = PageSize;
            filter.Skip = (CurrentPage - 1) * PageSize;
            filter.Page = CurrentPage;
            filter.PageSize = PageSize;
        }

        /// <summary>
        /// Posts a paged query with a loading indicator shown while the request runs, then applies
        /// the response on the main thread.
        /// </summary>
        protected void StandardDoPostAsyncWithPaging<TRequest, TResponse>(TRequest data, string url)
            where TRequest : PageableInputDTOBase
            where TResponse : ListOutputDTOBase<DTO>
        {
            // Clears the old rows and the reload flag first, so the list area is empty rather than
            // stale while the request is pending.
            this.ResetSearchData(false);
            this.ApplyPaging(data);

            var request = appEngine.HttpRequest<TResponse>(url);

            DialogService.Instance.Loading.StartTaskWithWaiting(request.DoPostAsync(data, result =>
            {
                AppEngine.BeginInvokeOnMainThread(() =>
                {
                    if (result.IsValid)
                    {
                        // An empty page shows a no-record alert and leaves the list empty; the
                        // paging values are not recomputed in that case.
                        if (result.ResponseData.Data.Count == 0)
                        {
                            this.LoadInProgress = false;
                            DialogService.Instance.Alert(Page.Title, I18n.Translate("MESSAGE_NO_RECORD_FOUND"));
                        }
                        else
                        {
                            SetupSearchDataAndPaging = result.ResponseData;
                            this.LoadInProgress = false;
                        }
                    }
                    else
                    {
                        // A failed request shows the server message under the page title.
                        this.LoadInProgress = false;
                        DialogService.Instance.Alert(Page.Title, result.Message);
                    }
                });
            }));
        }
        #endregion

        /// <summary>
        /// Returning null leaves the entity out of SearchList without advancing the row index.
        /// </summary>
        protected abstract TListItem BuildListItem(DTO entity, int index);

        #region Paging Footer implementation

        /// <summary>
        /// The page commands below compare CurrentPage with Pages and update it before calling
        /// LoadData, so LoadData sees the new page number, for example through ApplyPaging.
        /// </summary>
        public int CurrentPage
        {
            get => BindingGet(1);
            set => BindingSet(value);
        }
        public int PageSize
        {
            get => BindingGet(10);
            set => BindingSet(value);
        }
        public int Pages
        {
            get => BindingGet(0);
            set => BindingSet(value);
        }
        public int CurrentPageElement
        {
            get => BindingGet(0);
            set => BindingSet(value);
        }
        public int CurrentPageFirstElement
        {
            get => BindingGet(0);
            set => BindingSet(value);
        }
        public int CurrentPageLastElement
        {
            get => BindingGet(0);
            set => BindingSet(value);
        }
        public int CurrentTotalElement
        {
            get => BindingGet(0);
            set => BindingSet(value);
        }
        public bool IsPullToRefreshEnabled
        {
            get => BindingGet(false);
            set => BindingSet(value);
        }
        public bool IsRefreshing
        {
            get => BindingGet(false);
            set => BindingSet(value);
        }

        /// <summary>
        /// Marks a reload, asks the subclass to load data, and clears IsRefreshing as soon as
        /// LoadData returns.
        /// </summary>
        public void Refresh()
        {
            this.BookingReload = true;
            this.LoadData();
            this.IsRefreshing = false;
        }

        public Command RefreshCommand => BindedCommand(() =>
        {
            DoubleClickAutoOff(() =>
            {
                Refresh();
            }, 500);
        }, 
        nameof(RefreshCommand));
        public bool ShowToast
        {
            get => BindingGet(true);
            set => BindingSet(value);
        }

        /// <summary>
        /// Each page command either shows a first-page or last-page toast when ShowToast allows it,
        /// or moves CurrentPage, hides the list through BookingReload and reloads.
        /// </summary>
        public Command FirstPageCommand => BindedCommand(() => 
        {
            DoubleClickAutoOff(() =>
            {
                if (this.CurrentPage <= 1)
                {
                    if (ShowToast) { DialogService.Instance.Toast.Show(I18n.Translate("TOAST_FIRST_PAGE"), TimeSpan.FromSeconds(3)); }
                }
                else
                {
                    this.CurrentPage = 1;
                    this.BookingReload = true;
                    this.LoadData();
                }
            });
        },nameof(FirstPageCommand));

        public Command BeforePageCommand => BindedCommand(() =>
        {
            DoubleClickAutoOff(() =>
            {
                if (this.CurrentPage <= 1)
                {
                    if (ShowToast) { DialogService.Instance.Toast.Show(I18n.Translate("TOAST_FIRST_PAGE"), TimeSpan.FromSeconds(3)); }
                }
                else
                {
                    this.CurrentPage--;
                    this.BookingReload = true;
                    this.LoadData();
                }

            });
            
        }, nameof(BeforePageCommand));

        public Command NextPageCommand => BindedCommand(() =>
        {
            DoubleClickAutoOff(() =>
            {
                if (this.CurrentPage >= this.Pages)
                {
                    if (ShowToast) { DialogService.Instance.Toast.Show(I18n.Translate("TOAST_LAST_PAGE"), TimeSpan.FromSeconds(3)); }
                }
                else
                {
                    this.CurrentPage++;
                    this.BookingReload = true;
                    this.LoadData();
                }

            });
            
        }, nameof(NextPageCommand));

        public Command LastPageCommand => this.BindedCommand(() =>
        {
            DoubleClickAutoOff(() =>
            {
                if (this.CurrentPage >= this.Pages || this.Pages == 1)
                {
                    if (ShowToast) { DialogService.Instance.Toast.Show(I18n.Translate("TOAST_LAST_PAGE"), TimeSpan.FromSeconds(3)); }
                }
                else
                {
                    // Jumps straight to Pages, the last page count computed by the previous load.
                    this.CurrentPage = this.Pages;
                    this.BookingReload = true;
                    this.LoadData();
                }
            });
            
        }, nameof(LastPageCommand));

        /// <summary>
        /// Called by Refresh and the page commands after CurrentPage and BookingReload have been
        /// updated.
        /// </summary>
        public abstract void LoadData();

        /// <summary>
        /// Receives Data and the number of rows actually built, after the SearchList notifications
        /// have been raised.
        /// </summary>
        public abstract void OnDataChange(List<DTO> data, int total);


        #endregion

        #region Filter behavior Implementation
        public bool ShowCreateButton
        {

            get => this.BindingGet<bool>(); set => this.BindingSet(value);
        }
        public bool IsFilterOpened
        {
            get => this.BindingGet<bool>(); set => this.BindingSet(value);
        }
        public string FilterOpenIcon
        {
            get => this.BindingGet<string>(); set => this.BindingSet(value);
        }
        public string FilterRefreshIcon
        {
            get => this.BindingGet<string>(); set => this.BindingSet(value);
        }

        public Command FilterOpenCloseCommand => this.BindedCommand(() =>
        {
            DoubleClickAutoOff(() =>
            {
                if (IsFilterOpened)
                    FilterClose();
                else
                    FilterOpen();
            }, 500);

        }, nameof(FilterOpenCloseCommand));

        /// <summary>
        /// Pull-to-refresh state saved by FilterOpen; null means nothing is saved.
        /// </summary>
        private bool? lastPullToRefreshEnabled = null;
        public void FilterOpen()
        {
            // Saves the state only on the first open, so a second FilterOpen without a FilterClose
            // in between keeps the original value rather than the false set here.
            if (lastPullToRefreshEnabled == null) lastPullToRefreshEnabled = this.IsPullToRefreshEnabled;
            this.IsPullToRefreshEnabled = false;
            this.IsFilterOpened = true;
            this.ShowCreateButton = false;
            SetupFilterIcon();
        }

        public void FilterClose()
        {
            // Restores the saved state and forgets it; closing without a prior open leaves
            // pull-to-refresh unchanged.
            if (lastPullToRefreshEnabled != null) {
                this.IsPullToRefreshEnabled = (bool)lastPullToRefreshEnabled; 
                lastPullToRefreshEnabled = null;
            }
            this.IsFilterOpened = false;
            this.ShowCreateButton = true;

            SetupFilterIcon();
        }

        /// <summary>
        /// Picks the icon glyphs according to IsFilterOpened. It also runs from the constructor,
        /// where the flag still has its initial value.
        /// </summary>
        private void SetupFilterIcon()
        {
            if (IsFilterOpened)
            {
                this.FilterOpenIcon = "\uDB84\uDCE6"; // filter close
                this.FilterRefreshIcon = "\uDB84\uDE7A"; // refresh
            }
            else
            {
                this.FilterOpenIcon = "\uDB84\uDCE5"; // filter
                this.FilterRefreshIcon = "\uDB81\uDC50"; // refresh

            }
        }

        /// <summary>
        /// Does nothing here; subclasses may override it.
        /// </summary>
        public virtual void OnAppearingFirstTime()
        {
        }

        #endregion
    }
}
