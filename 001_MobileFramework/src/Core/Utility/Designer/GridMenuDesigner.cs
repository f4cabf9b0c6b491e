/*
 * Builds a menu screen as a Xamarin.Forms Grid of square, tappable cells inside a given
 * StackLayout. BuildGridMenu, or BuildEmpty for an empty grid of fixed size, resets the placement
 * cursor, clears the container and calls InnerCalculateDimension. That method turns option values
 * into pixels scaled by padUi, applies paddings and adds a fresh Grid. Cells are then placed
 * through AddCell, built by BuildGridElement and wired by AddGestureRecognizers, so a tap runs the
 * view model's GridElementCommand with a GridCellInfo naming the cell. A build must run before
 * AddCell, which needs the Grid and the row and column counts.
 */
using MobileFramework.Engine;
using MobileFramework.Engine.Picture;
using MobileFramework.Log;
using MobileFramework.Core.ViewModel;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace MobileFramework.Core.Utility.Designer
{  

    /// <summary>
    /// Keeps the layout state of one grid between a build call and the AddCell calls that follow
    /// it; the size fields are recomputed on each build.
    /// </summary>
    public class GridMenuDesigner<TPage> where TPage : Page
    {
        private ILogger logger;

        public readonly ContentPage ContentPage;
        public readonly IGridMenuViewModel ViewModel;
        public readonly StackLayout MenuExternalContainer;
        public readonly StackLayout GridContainer;

        private Core.StandardPage.GridLayoutMenu.GridLayoutOptions options;

        /// <summary>
        /// Scale unit for every option value: 0.7% of the display width, e.g. 2.8 px on a 400 px
        /// wide display. Only BuildGridMenu sets it; BuildEmpty uses the value left by the last
        /// BuildGridMenu, which is 0 before the first one.
        /// </summary>
        private double padUi = 0;
        /// <summary>
        /// After InnerCalculateDimension these hold page padding plus menu container padding; they
        /// serve to shrink the width left for the cells.
        /// </summary>
        private double menu_padding_top = 0;
        private double menu_padding_bottom = 0;
        private double menu_padding_left = 0;
        private double menu_padding_right = 0;
        private double main_cell_width = 0;
        private double main_cell_height = 0;
        private double main_row_spacing = 0;
        private double main_col_spacing = 0;
        private double cell_padding_left = 0;
        private double cell_padding_right = 0;
        private double cell_padding_top = 0;
        private double cell_padding_bottom = 0;
        private double image_padding_left = 0;
        private double image_padding_right = 0;
        private double label_margin_left = 0;
        private double label_margin_right = 0;
        private double detail_cell_row1_height = 0;
        private double detail_cell_row2_height = 0;
        private double box_padding_left = 0;
        private double box_padding_right = 0;
        private double box_padding_top = 0;
        private double box_padding_bottom = 0;
        /// <summary>
        /// Kept as float because Frame.CornerRadius is a float.
        /// </summary>
        private float box_corner_radius = 0;

        private float box_border_width;

        /// <summary>
        /// Row of the last cell placed by the automatic AddCell; each build resets it to 0.
        /// </summary>
        private int top = 0;
        /// <summary>
        /// Variant without a separate menu container: MenuExternalContainer stays null, so its
        /// padding is never applied.
        /// </summary>
        public GridMenuDesigner(ContentPage pageContainer, StackLayout mainContainer, IGridMenuViewModel viewModel)
           : this(pageContainer, null, mainContainer, viewModel)
        {
        }

        /// <summary>
        /// Column of the last placed cell; it starts at -1 so the first automatic AddCell steps it
        /// to column 0.
        /// </summary>
        private int left = -1;

        public GridMenuDesigner(ContentPage pageContainer, StackLayout menuContainer, StackLayout mainContainer, IGridMenuViewModel viewModel)
        {
            this.logger = Logger.Instance;
            this.ContentPage = pageContainer;
            this.MenuExternalContainer = menuContainer;
            this.GridContainer = mainContainer;
            this.ViewModel = viewModel;

        }

        /// <summary>
        /// Replaced by a new Grid on every build; an older Grid held elsewhere receives no further
        /// cells.
        /// </summary>
        public Grid GridLayout { get; private set; }

        /// <summary>
        /// Bounds checked by the automatic AddCell; set by InnerCalculateDimension.
        /// </summary>
        public int Rows { get; private set; }
        public int Columns { get; private set; }

        /// <summary>
        /// Icon size in pixels; PictureHeight always equals PictureWidth.
        /// </summary>
        public double PictureWidth { get; private set; }
        public double PictureHeight { get; private set; }

        /// <summary>
        /// Lays out an empty grid of exactly GridRows × GridColumns cells, for cells to be added
        /// afterwards. Unlike BuildGridMenu, it neither recomputes padUi nor shows the empty
        /// message, and layoutOptions must not be null because it is read at once.
        /// </summary>
        public void BuildEmpty(double displayWidth, double displayHeight, DisplayOrientation orientation, MobileFramework.Core.StandardPage.GridLayoutMenu.GridLayoutOptions layoutOptions)
        {
            options = layoutOptions;
            top = 0;
            left = -1;
            GridContainer.Children.Clear();

            int colums = options.GridColumns;
            int rows = options.GridRows;

            logger.Debug(() => $"Fixed menu grid: columns = {colums}, rows = {rows}");

            InnerCalculateDimension(displayWidth, displayHeight, orientation, rows, colums, options);
        }

        /// <summary>
        /// Null options fall back to a default GridLayoutOptions. An empty list shows
        /// EmptyMenuMessage, if that message is not blank, and returns before any Grid is made, so
        /// GridLayout still refers to the previous one.
        /// </summary>
        public void BuildGridMenu(double displayWidth, double displayHeight, DisplayOrientation orientation, System.Collections.Generic.List<Engine.Authentication.MobileMenuNode> elements, MobileFramework.Core.StandardPage.GridLayoutMenu.GridLayoutOptions layoutOptions = null)
        {
            if (layoutOptions == null)
            {
                layoutOptions = new Core.StandardPage.GridLayoutMenu.GridLayoutOptions();
            }

            options = layoutOptions;
            padUi = displayWidth * 0.007;


            top = 0;
            left = -1;
            GridContainer.Children.Clear();

            if (elements.Count == 0)
            {
                if (!string.IsNullOrWhiteSpace(options.EmptyMenuMessage))
                {
                    ShowEmptyInfo();
                }
                return;
            }

            int colums = options.GridColumns;
            // With auto adjust, fewer elements than columns shrink the column count so the few
            // cells share the full width, e.g. 2 elements with 4 columns give 2 wider columns.
            if (options.GridColumnsAutoAdjust && elements.Count < options.GridColumns)
            {
                colums = elements.Count;
            }

            // Ceiling division: 7 elements in 3 columns give 7/3 = 2, and 2×3 = 6 < 7, so 3 rows.
            int rows = elements.Count / colums;
            if (rows * colums < elements.Count) rows++;

            logger.Debug(() => $"Define menu grid: columns = {colums}, rows = {rows}");

            InnerCalculateDimension(displayWidth, displayHeight, orientation, rows, colums, options);


            // Elements are placed in list order, row by row, through the cursor. element.Code
            // becomes the label resource key, and ResourceName is parsed into the picture, which
            // the module's own picture replaces when it has one.
            foreach (var element in elements)
            {
                var title_i18n = element.Label;

                this.AddCell(element.Code, element.AppModuleName, Engine.Picture.PictureBase.Parse(element.ResourceName), title_i18n);
            }
        }

        /// <summary>
        /// Called before InnerCalculateDimension within a build, so its cell paddings are those of
        /// the previous layout, or 0 on the first build. The message goes straight into
        /// GridContainer with no Grid around it.
        /// </summary>
        void ShowEmptyInfo()
        {
            var stack = new StackLayout()
            {
                Padding = new Thickness(cell_padding_left, cell_padding_top, cell_padding_right, cell_padding_bottom),
                Margin = 0,
                VerticalOptions = LayoutOptions.Fill,
                HorizontalOptions = LayoutOptions.Fill
            };


            var info = new MobileFramework.Core.Renderer.TwoLineLabel()
            {
                Text = options.EmptyMenuMessage,
                FontSize = options.LabelFontSize,
                FontAttributes = options.LabelFontAttributes,
                VerticalOptions = InnerDecodeLayoutAlignment(options.LabelVerticalAlignment),
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                Margin = new Thickness(0, 10, 0, 10)
            };
            stack.Children.Add(info);
            this.GridContainer.Children.Add(stack);
        }

        /// <summary>
        /// Builds one cell: an icon above an optional label in a StackLayout, wrapped in one or two
        /// Frames when BoxShow is set. It returns the outermost view, which is the one that gets
        /// the tap recognizer and is placed in the grid.
        /// </summary>
        View BuildGridElement(IPicture picture, string text, Color? textColor = null)
        {
            Frame frame = null;
            StackLayout stack = null;

            if (options.BoxShow)
            {
                frame = new Frame
                {
                    VerticalOptions = LayoutOptions.Fill,
                    HorizontalOptions = LayoutOptions.Fill,
                    HasShadow = false,
                    Padding = 0,
                    Margin = new Thickness(cell_padding_left, cell_padding_top, cell_padding_right, cell_padding_bottom),
                    CornerRadius = box_corner_radius
                };

                Frame bframe;
                // A border is drawn as an outer frame painted in the border colour, with padding
                // equal to the border width around an inner frame. The inner radius is reduced by
                // the same width so the curves stay parallel, e.g. radius 14 with border 2 gives
                // an inner radius of 12.
                if (box_border_width > 0)
                {
                    frame.BackgroundColor = options.BoxBorderColor;
                    frame.Padding = new Thickness(box_border_width, box_border_width, box_border_width, box_border_width);
                    bframe = new Frame
                    {
                        VerticalOptions = LayoutOptions.Fill,
                        HorizontalOptions = LayoutOptions.Fill,
                        HasShadow = false,
                        Padding = 0,
                        CornerRadius = box_corner_radius - box_border_width
                    };
                    frame.Content = bframe;
                }
                else
                {
                    bframe = frame;
                }


                stack = new StackLayout()
                {
                    Margin = 0,
                    Padding = new Thickness(box_padding_left, box_padding_top, box_padding_right, box_padding_bottom),
                };
                bframe.Content = stack;

                if (options.CellBackgroundColor != null)
                {
                    bframe.BackgroundColor = (Color)options.CellBackgroundColor;
                }
            }
            else
            {
                // Without a box, the cell padding becomes the stack's own padding instead of a
                // frame margin.
                stack = new StackLayout()
                {
                    Padding = new Thickness(cell_padding_left, cell_padding_top, cell_padding_right, cell_padding_bottom),
                    Margin = 0,
                    VerticalOptions = LayoutOptions.Fill,
                    HorizontalOptions = LayoutOptions.Fill
                };

                if (options.CellBackgroundColor != null)
                {
                    stack.BackgroundColor = (Color)options.CellBackgroundColor;
                }
            }

            // We have problem with image... sometime does'nt wake up
            if (picture == null)
            {
                // A null picture is replaced by a placeholder so the cell still keeps its icon
                // slot and layout.
                picture = new DummyPicture();
            }

            View icon = PictureSupport.Instance.Paint(picture, PictureWidth, PictureHeight, options.IconColor);

            if (options.UseLayoutPictureContainer)
            {
                // ADD Simple container
                var container = new StackLayout()
                {
                    Padding = 0,
                    Margin = 0,
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center,
                    WidthRequest = PictureWidth,
                    HeightRequest = PictureHeight,
                    MinimumHeightRequest = PictureWidth,
                    MinimumWidthRequest = PictureHeight
                };

                container.Children.Add(icon);
                stack.Children.Add(container);
            }
            else
            {
                stack.Children.Add(icon);
            }


            if (options.LabelShow)
            {
                // An explicit colour passed to AddCell wins; otherwise the options' label colour
                // is used.
                if (textColor == null)
                {
                    textColor = options.LabelTextColor;
                }

                if (options.LabelToUpper)
                {
                    text = text.ToUpper();
                }


                var info = new MobileFramework.Core.Renderer.TwoLineLabel()
                {
                    Text = text,
                    TextColor = (Color)textColor,
                    FontSize = options.LabelFontSize,
                    FontAttributes = options.LabelFontAttributes,

                    VerticalOptions = InnerDecodeLayoutAlignment(options.LabelVerticalAlignment),
                    HorizontalOptions = LayoutOptions.CenterAndExpand,
                    HorizontalTextAlignment = TextAlignment.Center,
                    Margin = new Thickness(label_margin_left, 0, label_margin_right, 0)
                };
                stack.Children.Add(info);
            }

            return frame ?? (View)stack;
        }

        /// <summary>
        /// Maps the options' label vertical alignment to the expanding LayoutOptions of the same
        /// kind; any value outside the four cases falls back to plain Start.
        /// </summary>
        LayoutOptions InnerDecodeLayoutAlignment(LayoutAlignment value)
        {

            switch (options.LabelVerticalAlignment)
            {
                case LayoutAlignment.Start:
                    return LayoutOptions.StartAndExpand;

                case LayoutAlignment.Center:
                    return LayoutOptions.CenterAndExpand;

                case LayoutAlignment.End:
                    return LayoutOptions.EndAndExpand;

                case LayoutAlignment.Fill:
                    return LayoutOptions.FillAndExpand;

            }

            return LayoutOptions.Start;
        }

        /// <summary>
        /// Turns each option value into pixels by multiplying it by padUi, sizes square cells, and
        /// adds a new Grid with fixed row and column lengths to GridContainer. For example, a width
        /// of 400 with 20 px of side padding in total and 10 px column spacing gives 3 columns of
        /// (400 − 20 − 2×10) / 3 = 120 px each.
        /// </summary>
        void InnerCalculateDimension(double displayWidth, double displayHeight, DisplayOrientation orientation, int rowNum, int colNum, MobileFramework.Core.StandardPage.GridLayoutMenu.GridLayoutOptions options)
        {
            this.Rows = rowNum;
            this.Columns = colNum;

            // Calculate grid dimension ...
            menu_padding_top = padUi * options.ContentPagePaddingTop;
            menu_padding_bottom = padUi * options.ContentPagePaddingBottom;
            menu_padding_left = padUi * options.ContentPagePaddingLeft;
            menu_padding_right = padUi * options.ContentPagePaddingRight;
            if (options.ContentPagePaddingApply)
            {
                ContentPage.Padding = new Thickness(menu_padding_left, menu_padding_top, menu_padding_right, menu_padding_bottom);
            }

            var menu_container_padding_top = padUi * options.MenuContainerPaddingTop;
            var menu_container_padding_bottom = padUi * options.MenuContainerPaddingBottom;
            var menu_container_padding_left = padUi * options.MenuContainerPaddingLeft;
            var menu_container_padding_right = padUi * options.MenuContainerPaddingRight;
            if (options.MenuContainerPaddingApply && this.MenuExternalContainer != null)
            {
                this.MenuExternalContainer.Padding = new Thickness(menu_container_padding_left, menu_container_padding_top, menu_container_padding_right, menu_container_padding_bottom);
            }

            // Page and container paddings are subtracted from the width even when their Apply
            // flags are off, because the flags only decide whether the paddings are set on the
            // views.
            menu_padding_top += menu_container_padding_top;
            menu_padding_bottom += menu_container_padding_bottom;
            menu_padding_left += menu_container_padding_left;
            menu_padding_right += menu_container_padding_right;

            main_col_spacing = padUi * options.CellColumnSpacing;
            main_row_spacing = padUi * options.CellRowSpacing;
            // RequestGridWith, when set, replaces the display width as the base of the
            // calculation.
            main_cell_width = ((options.RequestGridWith ?? displayWidth) - (menu_padding_left + menu_padding_right) - (main_col_spacing * (colNum - 1))) / colNum;
            // Cells are square and row height follows cell width, so displayHeight plays no part
            // in sizing.
            main_cell_height = main_cell_width;

            cell_padding_top = padUi * options.CellPaddingTop;
            cell_padding_bottom = padUi * options.CellPaddingBottom;
            cell_padding_left = padUi * options.CellPaddingLeft;
            cell_padding_right = padUi * options.CellPaddingRight;

            image_padding_left = padUi * options.PicturePaddingLeft;
            image_padding_right = padUi * options.PicturePaddingRight;

            box_padding_top = padUi * options.BoxPaddingTop;
            box_padding_bottom = padUi * options.BoxPaddingBottom;
            box_padding_left = padUi * options.BoxPaddingLeft;
            box_padding_right = padUi * options.BoxPaddingRight;
            box_corner_radius = (float)(padUi * options.BoxCornerRadius);
            box_border_width = (float)(padUi * options.BoxBorderWidth);


            label_margin_left = padUi * options.LabelMarginLeft;
            label_margin_right = padUi * options.LabelMarginRight;

            // The icon fills the cell width minus the picture padding; with a box it also loses
            // the box paddings and one border width.
            PictureWidth = main_cell_width - (image_padding_left + image_padding_right);
            if (options.BoxShow)
            {
                PictureWidth -= box_border_width+box_padding_left + box_padding_right;
            }

            PictureHeight = PictureWidth;

            detail_cell_row1_height = PictureHeight + (cell_padding_top + cell_padding_bottom);
            detail_cell_row2_height = main_cell_height - detail_cell_row1_height;

            GridLayout = new Grid()
            {
                Padding = 0,
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                ColumnSpacing = main_col_spacing,
                RowSpacing = main_row_spacing,
            };

            for (int i = 0; i < rowNum; i++)
            {
                GridLayout.RowDefinitions.Add(new RowDefinition { Height = new GridLength(main_cell_height) });
            }

            for (int i = 0; i < colNum; i++)
            {
                GridLayout.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(main_cell_width) });
            }

            // The Grid is appended after anything already in the container; builds clear the
            // container before they get here.
            GridContainer.Children.Add(GridLayout);
            GridContainer.BackgroundColor = options.BackgroundColor;
        }

        /// <summary>
        /// GridCellInfo takes the row first, so top goes in as Row and left as Column.
        /// </summary>
        View AddGestureRecognizers(View view, int left, int top, Engine.Module.IAppModule appModule)
        {
            GridCellInfo info = new GridCellInfo(top, left, appModule);

            TapGestureRecognizer tapGestureRecognizer = new TapGestureRecognizer();
            tapGestureRecognizer.Command = this.ViewModel.GridElementCommand;
            tapGestureRecognizer.CommandParameter = info;
            view.GestureRecognizers.Add(tapGestureRecognizer);

            return view;
        }

        /// <summary>
        /// Advances the cursor one column and wraps to the next row: with 3 columns, successive
        /// calls fill (column, row) (0,0), (1,0), (2,0), (0,1). Past the last row it logs and
        /// returns false without adding anything. The cursor has already moved by then, so later
        /// calls fail too until the next build.
        /// </summary>
        public bool AddCell(string resourceName, string appModuleName, IPicture picture, string title = null, Color? color = null)
        {
            left++;
            if (left >= this.Columns)
            {
                top++;
                left = 0;
            }

            if (top >= this.Rows)
            {
                logger.Error(() => string.Format("Too many cell in grid ({0},{1})", this.Rows, this.Columns));
                return false;
            }

            this.AddCell(resourceName, appModuleName, picture, left, top, title, color);
            return true;
        }

        /// <summary>
        /// Places a cell at an explicit column and row without moving the cursor. An empty title is
        /// replaced by the translation of resourceLabel. The module looked up by appModuleName
        /// becomes the tap's target and, when it has a picture, supplies the icon.
        /// </summary>
        public void AddCell(string resourceLabel, string appModuleName, IPicture picture, int left, int top, string title = null, Color? color = null)
        {
            // implement automatic translation
            if (string.IsNullOrEmpty(title))
            {
                title = Localization.I18n.Translate(resourceLabel);
            }

            var module = AppEngine.Instance.ModuleMapping.GetModule(appModuleName);

            if (module.Picture != null)
            {
                picture = module.Picture;
            }

            View view = this.AddGestureRecognizers(this.BuildGridElement(picture, title, color), left, top, module);


            // Grid.Children.Add takes the column before the row.
            GridLayout.Children.Add(view, left, top);
        }
    }

    /// <summary>
    /// Command parameter for a tapped cell: its zero-based row and column and the module mapped to
    /// it.
    /// </summary>
    public class GridCellInfo
    {
        public readonly int Row;
        public readonly int Column;
        public readonly Engine.Module.IAppModule AppModule;

        public GridCellInfo(int row, int column, Engine.Module.IAppModule appModule)
        {
            this.Row = row;
            this.Column = column;
            this.AppModule = appModule;

        }
    }
}
