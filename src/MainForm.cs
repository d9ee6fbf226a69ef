/*
 * Shows a price ladder for one chosen security, fills it from the DDE quote tables in
 * SecuritiesHelper.Securities, and sends or cancels orders through Quik from grid clicks, hot keys
 * and menu items. The constructor subscribes to Quik, DDE and SecuritiesHelper events. Handlers
 * that touch controls first check InvokeRequired and re-enter themselves through Control.Invoke on
 * the UI thread. CheckSource rewrites the bound BindingList `quotes` in place, with sell rows in
 * the upper half and buy rows in the lower half. SelectedSecurity is the shared key that every
 * action looks up before trading. Every order uses the LotsUpDown value and the Account and
 * ClientCode from settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;

namespace Scalper
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Each delegate matches one method that re-invokes itself through Invoke when
        /// InvokeRequired is true, passing its own arguments on unchanged.
        /// </summary>
        private delegate void ChangeSecMenuHandler(List<String> Items);
        private delegate void DdeStatusChangeHandler();
        private delegate void QuikStatusChangeHandler();
        private delegate void SetQuantityHandler(int quantity);
        private delegate void SetSpreadHandler(decimal spread);
        private delegate void SourceHandler();
        private delegate void SourceResetHandler();

        /// <summary>
        /// Bound to the grid in MainForm_Load, so row i of the grid is quotes[i]. The first
        /// Rows_Count/2 entries are SELL rows and the rest are BUY rows. CheckSource fills both
        /// halves from the middle outwards.
        /// </summary>
        private BindingList<q_row> quotes = new BindingList<q_row>();

        /// <summary>
        /// Key into SecuritiesHelper.Securities for the security being shown and traded.
        /// ChangeSecMenu replaces it with the first key when it is not in the dictionary, and
        /// MainForm_SecClick sets it from the menu.
        /// </summary>
        private String SelectedSecurity = String.Empty;
        
        public MainForm()
        {
            // Must run first, because the handlers and CreateRowsList below use designer controls
            // such as LinesMenuItem and StatusStrip.
            InitializeComponent();

            Quik.ConnectionStatusChanged += new Quik.StatusHandler(Quik_ConnectionStatusChanged);
            Quik.TradeStatusChanged += new Quik.TradeStatusHandler(Quik_TradeStatusChanged);

            DDE.ServerStatusChanged += new EventHandler<EventArgs>(DDE_ServerStatusChanged);
            DDE.ServerDataChanged += new EventHandler<EventArgs>(DDE_ServerDataChanged);
            DDE.ServerTableError += new EventHandler<EventArgs>(DDE_ServerTableError);
            SecuritiesHelper.SecuritiesChanged += new EventHandler<EventArgs>(SecuritiesHelper_SecuritiesChanged);
            // These private events are subscribed before CreateRowsList and before any
            // ChangeSecMenu call. `new EventHandler(SecClick)` copies the event's current
            // invocation list when the menu item is built, and a null event would throw at that
            // point.
            SecClick += new EventHandler<EventArgs>(MainForm_SecClick);
            RowsNumberChanged += new EventHandler<EventArgs>(MainForm_RowsNumberChanged);
          
            // KeyPreview makes the form receive KeyUp before the focused child control, so hot
            // keys work even while LotsUpDown has focus.
            KeyPreview = true;
            KeyUp += new KeyEventHandler(MainForm_KeyUp);

            // Persists the window size only when a drag ends, not on every intermediate resize.
            ResizeEnd += new EventHandler(MainForm_ResizeEnd);

            CreateRowsList();
        }

        /// <summary>
        /// Only the status icon is refreshed here; DdeStatusChange reads DDE.TableError itself.
        /// </summary>
        private void DDE_ServerTableError(object sender, EventArgs e)
        {
            DdeStatusChange();
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            // Connects to QUIK at the path stored in settings, then swaps the designer's
            // typeof(q_row) schema source for the live list and restores the saved size.
            Quik.Connect(Properties.Settings.Default.QuikPath, 1000);
            QuotesBindingSource.DataSource = quotes;
            // Window position
            Size = new System.Drawing.Size(Properties.Settings.Default.Win_Width, Properties.Settings.Default.Win_Height);
        }

        private void MainForm_ResizeEnd(object sender, System.EventArgs e)
        {
            // Saved here and read back in MainForm_Load on the next start.
            Properties.Settings.Default.Win_Width = Size.Width; 
            Properties.Settings.Default.Win_Height = Size.Height;
            Properties.Settings.Default.Save();
        }

        private void MainForm_RowsNumberChanged(object sender, EventArgs e)
        {
            // The sender is one of the items built by CreateRowsList, so its text is one of the
            // preset numbers and Convert.ToInt32 parses it. The next CheckSource sees quotes.Count
            // differ from the new Rows_Count and rebuilds the rows.
            ToolStripMenuItem TSMI = sender as ToolStripMenuItem;
            Properties.Settings.Default.Rows_Count = Convert.ToInt32(TSMI.Text);
            Properties.Settings.Default.Save();
            // The checkmark image moves to the item whose text equals the saved count, and every
            // other item loses its image.
            foreach (ToolStripMenuItem item in LinesMenuItem.DropDown.Items)
            {
                if (item.Text == Properties.Settings.Default.Rows_Count.ToString())
                {
                    item.Image = Properties.Resources.yes;
                    item.ImageScaling = ToolStripItemImageScaling.None;
                }
                else
                {
                    item.Image = null;
                }
            }
        }

        /// <summary>
        /// Private events that act as shared click handlers for the menu items created at run time,
        /// one for security items and one for row-count items.
        /// </summary>
        private event EventHandler<EventArgs> SecClick;
        private event EventHandler<EventArgs> RowsNumberChanged;

        private void CreateRowsList()
        {
            // Every choice is even, so the grid splits into equal halves. For example, 26 gives 13
            // sell rows and 13 buy rows.
            int[] rows_array = new int[] { 10, 16, 20, 26, 30, 40 };
            foreach (int rows_number in rows_array)
            {
                ToolStripMenuItem TSMI = new ToolStripMenuItem();
                TSMI.Text = rows_number.ToString();
                TSMI.Click += new System.EventHandler(RowsNumberChanged);
                // Marks the item matching the saved setting. If the saved count is not in the
                // array, no item is marked.
                if (rows_number == Properties.Settings.Default.Rows_Count)
                {
                    TSMI.Image = Properties.Resources.yes;
                    TSMI.ImageScaling = ToolStripItemImageScaling.None;
                }
                LinesMenuItem.DropDown.Items.Add(TSMI);
            }
        }

        private void MainForm_KeyUp(object sender, KeyEventArgs e)
        {
            // Finds the hot key whose modifier and key code both match the released key.
            // SingleOrDefault throws InvalidOperationException if two entries in
            // HotKeysHelper.HKeys share the same pair.
            var HotKey = HotKeysHelper.HKeys.Where(a => a.Modifier == e.Modifiers).SingleOrDefault(a => a.KeyCode == e.KeyCode);
            if (HotKey != null)
            {
                // IDs 0 to 7 map to actions, and any other ID is ignored. 0 and 1 are market buy
                // and sell, 2 and 3 step-better buy and sell, 4 closes the position, 5 cancels the
                // orders, and 6 and 7 start and stop DDE.
                switch (HotKey.ID)
                {
                    case 0:
                        MarketDeal(OrderType.BUY);
                        break;
                    case 1:
                        MarketDeal(OrderType.SELL);
                        break;
                    case 2:
                        BestDeal(OrderType.BUY);
                        break;
                    case 3:
                        BestDeal(OrderType.SELL);
                        break;
                    case 4:
                        CloseAll_Click(this, EventArgs.Empty);
                        break;
                    case 5:
                        KillAllOrder_Click(this, EventArgs.Empty);
                        break;
                    case 6:
                        DDE.Quik_dde_start();
                        break;
                    case 7:
                        DDE.Quik_dde_stop();
                        break;
                }
            }
        }

        private void SecuritiesHelper_SecuritiesChanged(object sender, EventArgs e)
        {
            // The keys are copied into a list before the call is marshalled to the UI thread.
            ChangeSecMenu(SecuritiesHelper.Securities.Keys.ToList<String>());
        }

        private void ChangeSecMenu(List<String> Items)
        {
            // Invoke is synchronous, so the calling thread waits until the menu has been rebuilt
            // on the UI thread.
            if (StatusStrip.InvokeRequired)
            {
                ChangeSecMenuHandler del = new ChangeSecMenuHandler(ChangeSecMenu);
                StatusStrip.Invoke(del, new object[] { Items });
            }
            else
            {
                if (SecuritiesHelper.Securities != null && SecuritiesHelper.Securities.Count > 0)
                {
                    // A selection that still exists is kept; otherwise the first key becomes
                    // selected. With a null or empty dictionary, SelectedSecurity is left
                    // unchanged.
                    if (!SecuritiesHelper.Securities.ContainsKey(SelectedSecurity))
                    {
                        SelectedSecurity = SecuritiesHelper.Securities.First().Key;
                    }
                }
                // The menu is rebuilt from scratch, and each new item gets a copy of the SecClick
                // handler list.
                SecMenuItem.DropDown.Items.Clear();
                
                foreach (String item in Items)
                {
                    ToolStripMenuItem TSMI = new ToolStripMenuItem();
                    TSMI.Text = item;
                    TSMI.Click += new System.EventHandler(SecClick);
                    if (item == SelectedSecurity)
                    {
                        TSMI.Image = Properties.Resources.yes;
                        TSMI.ImageScaling = ToolStripItemImageScaling.None;
                    }
                    SecMenuItem.DropDown.Items.Add(TSMI);
                }
            }
        }
        
        private void DDE_ServerDataChanged(object sender, EventArgs e)
        {
            CheckSource();
        }

        private void Quik_TradeStatusChanged(EventArgs e)
        {
            // The position is buys minus sells over trades in the selected SecCode since
            // Program.StartTime. For example, 5 bought and 2 sold gives 3.
            if (!SecuritiesHelper.Securities.ContainsKey(SelectedSecurity)) return;
            DDE_quotes Q = SecuritiesHelper.Securities[SelectedSecurity];
            int Sum_Sale = Quik.Trades.Where(a => a.DATETIME > Program.StartTime).Where(a => a.SECCODE == Q.SecCode).Where(a => a.TYPE == OrderType.SELL).Sum(a => a.QUANTITY);
            int Sum_Buy = Quik.Trades.Where(a => a.DATETIME > Program.StartTime).Where(a => a.SECCODE == Q.SecCode).Where(a => a.TYPE == OrderType.BUY).Sum(a => a.QUANTITY);
            SetQuantity(Sum_Buy - Sum_Sale);
        }
    
        private void SetQuantity(int quantity)
        {
            if (QuantityTextBox.InvokeRequired)
            {
                SetQuantityHandler del = new SetQuantityHandler(SetQuantity);
                QuantityTextBox.Invoke(del, new object[] { quantity });
            }
            else
            {
                // A long position is shown green, a short one pink, and flat uses Color.Empty,
                // which returns the box to its default background.
                if (quantity > 0)
                {
                    QuantityTextBox.BackColor = System.Drawing.Color.PaleGreen;
                }
                else if (quantity < 0)
                {
                    QuantityTextBox.BackColor = System.Drawing.Color.Pink;
                }
                else
                {
                    QuantityTextBox.BackColor = System.Drawing.Color.Empty;
                } 
                QuantityTextBox.Text = quantity.ToString();
            }
        }

        private void SetSpread(decimal spread)
        {
            if (SpreadTextBox.InvokeRequired)
            {
                SetSpreadHandler del = new SetSpreadHandler(SetSpread);
                SpreadTextBox.Invoke(del, new object[] { spread });
            }
            else
            {
                SpreadTextBox.Text = spread.ToString();
            }
        }

        private void CheckSource()
        {
            // The body re-enters on the UI thread because it changes `quotes`, which raises
            // binding notifications to the grid.
            if (ScalperDataGridView.InvokeRequired)
            {
                SourceHandler del = new SourceHandler(CheckSource);
                ScalperDataGridView.Invoke(del);
            }
            else
            {
                int i;

                if (SecuritiesHelper.Securities.ContainsKey(SelectedSecurity))
                {
                    // The spread is updated on every data change, even when no row changes.
                    SetSpread(SecuritiesHelper.Securities[SelectedSecurity].Spread);

                    // The rows are rebuilt when the count no longer matches: after the Rows_Count
                    // setting changes, or after ResetSource or MainForm_SecClick clear the list.
                    // Each row gets the security's NumberDecimalDigits.
                    if (Properties.Settings.Default.Rows_Count != quotes.Count)
                    {
                        quotes.Clear();
                        int NDD = SecuritiesHelper.Securities[SelectedSecurity].NumberDecimalDigits;
                        for (i = 0; i < Properties.Settings.Default.Rows_Count; i++)
                        {                            
                            // With Rows_Count 10, indices 0 to 4 become SELL rows and indices 5 to
                            // 9 become BUY rows.
                            if (i >= Properties.Settings.Default.Rows_Count / 2)
                            {
                                quotes.Add(new q_row(NDD) { TYPE = OrderType.BUY });
                            }
                            else
                            {
                                quotes.Add(new q_row(NDD) { TYPE = OrderType.SELL });
                            }
                        }
                    }

                    // Only levels with volume on the relevant side are kept. Bids are sorted
                    // highest first and offers lowest first, so index 0 of each array is the best
                    // price.
                    quotes_row[] Buy_Quotes = SecuritiesHelper.Securities[SelectedSecurity].Quotes.Values.Where(a => a.BUY_VOLUME > 0).
                                                  OrderByDescending(a => a.PRICE).ToArray();
                    quotes_row[] Sell_Quotes = SecuritiesHelper.Securities[SelectedSecurity].Quotes.Values.Where(a => a.SELL_VOLUME > 0).
                                                   OrderBy(a => a.PRICE).ToArray();

                    // The i-th best bid goes to row half+i and the i-th best offer to row
                    // half-1-i. With Rows_Count 10, i=0 writes rows 5 and 4 next to the middle,
                    // and i=4 writes rows 9 and 0 at the edges. Levels past the end of an array
                    // are written as zero price and volume.
                    for (i = 0; i < Properties.Settings.Default.Rows_Count / 2; i++)
                    {
                        decimal Price;
                        decimal BUY_Volume;
                        decimal Own_Volume;
                        if (Buy_Quotes.Length - 1 >= i)
                        {
                            Price = Buy_Quotes[i].PRICE;
                            BUY_Volume = Buy_Quotes[i].BUY_VOLUME;
                            Own_Volume = Buy_Quotes[i].OWN_BUY_VOLUME;
                        }
                        else
                        {
                            Price = 0;
                            BUY_Volume = 0;
                            Own_Volume = 0;
                        }

                        // A row is written only when price, volume or own volume differ. ResetItem
                        // then raises ListChanged for that single index, so only that grid row is
                        // redrawn.
                        if (quotes[Properties.Settings.Default.Rows_Count / 2 + i].PRICE != Price
                            || quotes[Properties.Settings.Default.Rows_Count / 2 + i].VOLUME != BUY_Volume
                            || quotes[Properties.Settings.Default.Rows_Count / 2 + i].OWN_VOLUME != Own_Volume)
                        {
                            quotes[Properties.Settings.Default.Rows_Count / 2 + i].PRICE = Price;
                            quotes[Properties.Settings.Default.Rows_Count / 2 + i].VOLUME = BUY_Volume;
                            quotes[Properties.Settings.Default.Rows_Count / 2 + i].OWN_VOLUME = Own_Volume;
                            quotes.ResetItem(Properties.Settings.Default.Rows_Count / 2 + i);
                        }

                        // The sell side repeats the buy step but mirrors the index upward from the
                        // middle.
                        decimal SELL_Volume;

                        if (Sell_Quotes.Length - 1 >= i)
                        {
                            Price = Sell_Quotes[i].PRICE;
                            SELL_Volume = Sell_Quotes[i].SELL_VOLUME;
                            Own_Volume = Sell_Quotes[i].OWN_SELL_VOLUME;
                        }
                        else
                        {
                            Price = 0;
                            SELL_Volume = 0;
                            Own_Volume = 0;
                        }
                        if (quotes[Properties.Settings.Default.Rows_Count / 2 - 1 - i].PRICE != Price
                            || quotes[Properties.Settings.Default.Rows_Count / 2 - 1 - i].VOLUME != SELL_Volume
                            || quotes[Properties.Settings.Default.Rows_Count / 2 - 1 - i].OWN_VOLUME != Own_Volume)
                        {
                            quotes[Properties.Settings.Default.Rows_Count / 2 - 1 - i].PRICE = Price;
                            quotes[Properties.Settings.Default.Rows_Count / 2 - 1 - i].VOLUME = SELL_Volume;
                            quotes[Properties.Settings.Default.Rows_Count / 2 - 1 - i].OWN_VOLUME = Own_Volume;
                            quotes.ResetItem(Properties.Settings.Default.Rows_Count / 2 - 1 - i);
                        }

                        // RowColor recolors every row from the values currently in `quotes`.
                        RowColor();
                    }
                }   
            }
        }

        /// <summary>
        /// Relies on grid row i being quotes[i] through the binding. Cells 0, 1 and 2 are the
        /// volume, price and own-volume columns in Columns order, which user column reordering does
        /// not change.
        /// </summary>
        private void RowColor()
        {
            for (int i = 0; i < quotes.Count; i++)
            {
                q_row Row = quotes[i];
                // A BUY row is green and a SELL row pink.
                System.Drawing.Color OrdType_Color = Row.TYPE == OrderType.BUY ? System.Drawing.Color.PaleGreen : System.Drawing.Color.Pink;

                // Zero-price padding rows stay white. The selection color is set equal to the back
                // color so a clicked cell shows no highlight.
                if (Row.PRICE > 0)
                {
                    ScalperDataGridView.Rows[i].Cells[0].Style.BackColor = OrdType_Color;
                    ScalperDataGridView.Rows[i].Cells[0].Style.SelectionBackColor = OrdType_Color;

                    ScalperDataGridView.Rows[i].Cells[1].Style.BackColor = OrdType_Color;
                    ScalperDataGridView.Rows[i].Cells[1].Style.SelectionBackColor = OrdType_Color;
                }
                else
                {
                    ScalperDataGridView.Rows[i].Cells[0].Style.BackColor = System.Drawing.Color.White;
                    ScalperDataGridView.Rows[i].Cells[0].Style.SelectionBackColor = System.Drawing.Color.White;

                    ScalperDataGridView.Rows[i].Cells[1].Style.BackColor = System.Drawing.Color.White;
                    ScalperDataGridView.Rows[i].Cells[1].Style.SelectionBackColor = System.Drawing.Color.White;
                }

                // The own-volume cell is colored only where the row holds a nonzero own volume.
                if (Row.OWN_VOLUME > 0)
                {
                    ScalperDataGridView.Rows[i].Cells[2].Style.BackColor = OrdType_Color;
                    ScalperDataGridView.Rows[i].Cells[2].Style.SelectionBackColor = OrdType_Color;
                }
                else 
                {
                    ScalperDataGridView.Rows[i].Cells[2].Style.BackColor = System.Drawing.Color.White;
                    ScalperDataGridView.Rows[i].Cells[2].Style.SelectionBackColor = System.Drawing.Color.White;
                }
            }
        }

        private void DDE_ServerStatusChanged(object sender, EventArgs e)
        {
            // Any state other than Connected clears the ladder and zeroes the position and spread
            // boxes.
            if (DDE.ServerState != DDEInfo.eServerState.Connected)
                ResetSource();

            DdeStatusChange();
        }

        private void ResetSource()
        {
            if (ScalperDataGridView.InvokeRequired)
            {
                SourceResetHandler del = new SourceResetHandler(ResetSource);
                ScalperDataGridView.Invoke(del);
            }
            else
            {
                // With `quotes` empty, the next CheckSource finds the count different from any
                // nonzero Rows_Count and rebuilds the rows.
                quotes.Clear();
                SetQuantity(0);
                SetSpread(0);
            }
        }

        private void DdeStatusChange()
        {
            if (StatusStrip.InvokeRequired)
            {
                DdeStatusChangeHandler del = new DdeStatusChangeHandler(DdeStatusChange);
                StatusStrip.Invoke(del);
            }
            else
            {
                // A table error takes priority and shows red. Otherwise the icon is green only for
                // Connected and grey for every other server state, with the tooltip taken from
                // DDE.ServerStatus.
                if (DDE.TableError)
                {
                    DDEStatus.ToolTipText = "Некореектные данные, проверьте выводимые таблицы";
                    DDEStatus.Image = Properties.Resources.button_blank_red_10;
                }
                else
                {
                    DDEStatus.ToolTipText = DDE.ServerStatus;
                    switch (DDE.ServerState)
                    {
                        case DDEInfo.eServerState.Connected:
                            DDEStatus.Image = Properties.Resources.button_blank_green_10;
                            break;
                        default:
                            DDEStatus.Image = Properties.Resources.button_blank_gray_10;
                            break;
                    }
                }
            }
        }

        private void Quik_ConnectionStatusChanged(QuikStatusEventArgs e)
        {
            QuikStatusChange();
        }

        private void QuikStatusChange()
        {
            if (StatusStrip.InvokeRequired)
            {
                QuikStatusChangeHandler del = new QuikStatusChangeHandler(QuikStatusChange);
                StatusStrip.Invoke(del);
            }
            else
            {
                QuikStatus.ToolTipText = Quik.GetConnectionStatus();
                // Shows red without a DLL connection, yellow with the DLL connected but no server
                // connection, and green when both are up.
                if (Quik.DllConnection)
                {
                    if (Quik.ConnectionToServer)
                    {
                        QuikStatus.Image = Properties.Resources.button_blank_green_10;
                    }
                    else
                    {
                        QuikStatus.Image = Properties.Resources.button_blank_yellow_10;
                    }
                }
                else
                {
                    QuikStatus.Image = Properties.Resources.button_blank_red_10;
                }
            }
        }

        private void MainForm_SecClick(object sender, EventArgs e)
        {
            ToolStripMenuItem TSMI = sender as ToolStripMenuItem;
            // Text that is no longer a key in the dictionary is ignored, and the selection stays
            // as it was.
            if (SecuritiesHelper.Securities.ContainsKey(TSMI.Text))
            {
                SelectedSecurity = TSMI.Text;
                
                foreach (ToolStripMenuItem item in SecMenuItem.DropDown.Items)
                {
                    if (item.Text == SelectedSecurity)
                    {
                        item.Image = Properties.Resources.yes;
                        item.ImageScaling = ToolStripItemImageScaling.None;
                    }
                    else
                    {
                        item.Image = null;
                    }
                }

                // The list is cleared so that CheckSource rebuilds the rows with the new
                // security's decimal digits. The position is then recomputed for the new security.
                quotes.Clear();
                CheckSource();
                // The trade-status handler is reused to recompute the position for the new
                // security; its argument is not read.
                Quik_TradeStatusChanged(EventArgs.Empty);
            }
        }
        
        private void ScalperDataGridView_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Clicks do nothing without a valid selection, on the header row (RowIndex -1), or on
            // zero-price padding rows.
            if (!SecuritiesHelper.Securities.ContainsKey(SelectedSecurity)) return;
            DDE_quotes Q = SecuritiesHelper.Securities[SelectedSecurity];
            //-1 клик в заголовок
            if (e.RowIndex < 0)
            {

            }
            else
            {
                q_row Row = quotes[e.RowIndex];
                if (Row.PRICE <= 0)
                {
                    return;
                }
                //*****Левый клик
                if (e.Button == MouseButtons.Left)
                {
                    //-*Колонки заявки
                    if (e.ColumnIndex == 2) 
                    {
                        // A left click on the own-volume column places an order on the row's own
                        // side at the row's price. A left click on the price column places the
                        // opposite side at that price. The lot count comes from LotsUpDown, which
                        // the designer limits to 1 to 1000.
                        Quik.SendOrder(Row.TYPE, Row.PRICE, Convert.ToInt32(LotsUpDown.Value), Properties.Settings.Default.Account, Properties.Settings.Default.ClientCode, Q.SecCode, Q.ClassCode);
                    }
                        //-*Колонка цены
                    else if (e.ColumnIndex == 1)
                    {
                        Quik.SendOrder(Row.TYPE == OrderType.BUY ? OrderType.SELL : OrderType.BUY, Row.PRICE, Convert.ToInt32(LotsUpDown.Value), Properties.Settings.Default.Account, Properties.Settings.Default.ClientCode, Q.SecCode, Q.ClassCode);
                    }
                }
                    //*****Правый клик
                else if (e.Button == MouseButtons.Right) 
                {
                    //-*Колонка заявки
                    // снять заявку по цене
                    if (e.ColumnIndex == 2) 
                    {
                        // A right click cancels every active order for this account, client and
                        // security whose price equals the row's price.
                        var orders = Quik.GetActiveOrders(Properties.Settings.Default.Account, Properties.Settings.Default.ClientCode, Q.ClassCode, Q.SecCode).Where(a => a.PRICE == Row.PRICE);
                        foreach (var item in orders)
                        {
                            Quik.KillOrder(Properties.Settings.Default.Account, Properties.Settings.Default.ClientCode, item.NUMBER, Q.SecCode, Q.ClassCode);
                        }
                    }
                }
                    //*****Средний клик
                else if (e.Button == MouseButtons.Middle)
                {
                    //-*Колонка заявки
                    // выставить заявку на шаг цены лучше
                    if (e.ColumnIndex == 2)
                    {
                        // Moves one StepPrice toward the spread. With a step of 0.01, a buy row at
                        // 100.00 gives a buy at 100.01, and a sell row at 100.00 gives a sell at
                        // 99.99.
                        decimal Price = Row.TYPE == OrderType.BUY ? Row.PRICE + Q.StepPrice : Row.PRICE - Q.StepPrice;
                        Quik.SendOrder(Row.TYPE, Price, Convert.ToInt32(LotsUpDown.Value), Properties.Settings.Default.Account, Properties.Settings.Default.ClientCode, Q.SecCode, Q.ClassCode);
                    }
                }
            }
        }

        private void MarketDeal(OrderType Type)
        {
            if (!SecuritiesHelper.Securities.ContainsKey(SelectedSecurity)) return;
            DDE_quotes Q = SecuritiesHelper.Securities[SelectedSecurity];

            if (quotes.Count > 0)
            {
                // Buying takes the highest price in the grid and selling takes the lowest price
                // among the rows that have one, so the padded zero rows are passed over.
                decimal Price = Type == OrderType.BUY ? quotes.Max(a => a.PRICE) : quotes.Where(a => a.PRICE > 0).Min(a => a.PRICE);
                // With Rows_Count 10 and offers shown up to 101.50, a market buy is priced 101.50.
                // That is the farthest offer in the grid, so every displayed offer is within the
                // limit.
                Quik.SendOrder(Type, Price, Convert.ToInt32(LotsUpDown.Value), Properties.Settings.Default.Account, Properties.Settings.Default.ClientCode, Q.SecCode, Q.ClassCode);
            }
        }

        private void BestDeal(OrderType Type)
        {
            if (!SecuritiesHelper.Securities.ContainsKey(SelectedSecurity)) return;
            DDE_quotes Q = SecuritiesHelper.Securities[SelectedSecurity];

            // The order is priced one step better than the best price of its own side, so a buy
            // goes at BID + step and a sell at OFFER − step.
            decimal Price = Type == OrderType.BUY ? Q.BID + Q.StepPrice : Q.OFFER - Q.StepPrice;
            // With BID 100.00, OFFER 100.05 and a step of 0.01, a buy goes at 100.01 and a sell at
            // 100.04.
            Quik.SendOrder(Type, Price, Convert.ToInt32(LotsUpDown.Value), Properties.Settings.Default.Account, Properties.Settings.Default.ClientCode, Q.SecCode, Q.ClassCode);
        }

        private void KillAllOrder_Click(object sender, EventArgs e)
        {
            if (!SecuritiesHelper.Securities.ContainsKey(SelectedSecurity)) return;
            DDE_quotes Q = SecuritiesHelper.Securities[SelectedSecurity];
            // Cancels all of this account and client's orders for the selected security in one
            // call.
            Quik.KillALLOrder(Properties.Settings.Default.Account, Properties.Settings.Default.ClientCode, Q.SecCode, Q.ClassCode);
        }

        private void CloseAll_Click(object sender, EventArgs e)
        {
            if (!SecuritiesHelper.Securities.ContainsKey(SelectedSecurity)) return;
            DDE_quotes Q = SecuritiesHelper.Securities[SelectedSecurity];
            // Cancels the working orders first, then offsets the position read back from
            // QuantityTextBox.
            Quik.KillALLOrder(Properties.Settings.Default.Account, Properties.Settings.Default.ClientCode, Q.SecCode, Q.ClassCode);
            int count;

            if (int.TryParse(QuantityTextBox.Text, out count) && count != 0)
            {
                // A long position is sold at the lowest nonzero price in the grid, and a short one
                // is bought at the highest. For example, -3 sends a BUY of 3 at the top of the
                // ladder.
                OrderType Type = count > 0 ? OrderType.SELL : OrderType.BUY;
                decimal Price = count > 0 ? quotes.Where(a => a.PRICE > 0).Min(a => a.PRICE) : quotes.Max(a => a.PRICE);
                Quik.SendOrder(Type, Price, Math.Abs(count), Properties.Settings.Default.Account, Properties.Settings.Default.ClientCode, Q.SecCode, Q.ClassCode);
            }
        }

        private void SettingsMenuItem_Click(object sender, EventArgs e)
        {
            // The dialog is disposed explicitly because a form shown with ShowDialog is only
            // hidden when closed, not disposed.
            Form ConfigForm = new ConfigForm(0);
            ConfigForm.StartPosition = FormStartPosition.CenterParent;
            ConfigForm.ShowDialog();
            ConfigForm.Dispose();
        }

        private void HotKeyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Same pattern as SettingsMenuItem_Click, with a different constructor argument for
            // ConfigForm.
            Form ConfigForm = new ConfigForm(1);
            ConfigForm.StartPosition = FormStartPosition.CenterParent;
            ConfigForm.ShowDialog();
            ConfigForm.Dispose();
        }

        private void AboutMenuItem_Click(object sender, EventArgs e)
        {
            // Shown modally, then disposed once the dialog returns.
            Form About = new AboutForm();
            About.StartPosition = FormStartPosition.CenterParent;
            About.ShowDialog();
            About.Dispose();
        }

        private void MenuExit_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
