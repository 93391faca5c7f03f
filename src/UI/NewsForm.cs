/*
 * Shows a borderless, always-on-top popup that pages through news items parsed from JSON. setNews
 * deserializes a News list, renumbers its items from 1, shows the first item still inside its date
 * window and colours the previous and next buttons. Both buttons share one click handler that
 * moves the News cursor and redraws the text. An item counts only while every text field is filled
 * and the current time lies between its start and end dates, and this is checked again on each
 * call, so paging skips expired items. The form is a single, lazily created instance that its
 * close button hides rather than closes.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace TelvaTo.UI
{
    public class NewsForm : Form
    {
        /// <summary>
        /// Backing field for Instance; it is created on first access and reused on every later
        /// access.
        /// </summary>
        static NewsForm _instance = null;

        public class NewsItem
        {
            /// <summary>
            /// Position that News uses for ordering and paging. resetIndex overwrites it with
            /// 1-based list positions, and -1 marks an item that has not been numbered yet.
            /// </summary>
            public int index;

            public string displayDate;

            public string startDate;

            public string startDateFormat;

            public string endDate;

            public string endDateFormat;

            public string title;

            public string msg;

            public NewsItem()
            {
                reset();
            }

            public void reset()
            {
                index = -1;

                displayDate = string.Empty;

                startDate = string.Empty;

                startDateFormat = string.Empty;

                endDate = string.Empty;

                endDateFormat = string.Empty;

                title = string.Empty;

                msg = string.Empty;
            }

            /// <summary>
            /// Both bounds are inclusive and are compared with the local clock. A given format is
            /// applied with ParseExact under the current culture. Any parse failure, including an
            /// empty or malformed date, makes the item count as out of period instead of throwing.
            /// </summary>
            protected bool isInPeriod(string startDate, string startDateFmt, string endDate, string endDateFmt)
            {
                bool result = false;

                DateTime now = DateTime.Now;

                try
                {
                    DateTime sdate;

                    if (startDateFmt == string.Empty)
                    {
                        sdate = DateTime.Parse(startDate);
                    }
                    else
                    {
                        sdate = DateTime.ParseExact(startDate, startDateFmt, null);
                    }

                    DateTime edate;

                    if (endDateFmt == string.Empty)
                    {
                        edate = DateTime.Parse(endDate);
                    }
                    else
                    {
                        edate = DateTime.ParseExact(endDate, endDateFmt, null);
                    }

                    result = (now.Ticks >= sdate.Ticks) && (now.Ticks <= edate.Ticks);
                }
                catch (Exception)
                {
                    result = false;
                }

                return result;
            }

            /// <summary>
            /// Requires all five text fields to be non-empty before checking the date window. The
            /// format fields are not checked, because an empty format falls back to free parsing.
            /// </summary>
            public bool isValidNews()
            {
                bool result = false;

                if (startDate == string.Empty) return result;

                if (endDate == string.Empty) return result;

                if (displayDate == string.Empty) return result;

                if (title == string.Empty) return result;

                if (msg == string.Empty) return result;

                result = isInPeriod(startDate, startDateFormat, endDate, endDateFormat);

                return result;
            }
        }

        public class News
        {
            public List<NewsItem> NewsList;

            /// <summary>
            /// Cursor holding the index of the item last returned by Next or Prev; 0 means before
            /// the first item, because numbering starts at 1.
            /// </summary>
            int itemIdx;

            public News()
            {
                NewsList = new List<NewsItem>();

                first();
            }

            /// <summary>
            /// Only a valid item before (or after) the current position counts, as Prev and Next
            /// skip expired items.
            /// </summary>
            public bool canGoPrev()
            {
                return NewsList.Exists(i => i.index < itemIdx && i.isValidNews());
            }

            public bool CanGoNext()
            {
                return NewsList.Exists(i => i.index > itemIdx && i.isValidNews());
            }

            public void first()
            {
                itemIdx = 0;
            }

            public int ItemCount()
            {
                int result = 0;

                foreach (NewsItem item in NewsList)
                {
                    if (item.isValidNews()) result++;
                }

                return result;
            }

            /// <summary>
            /// Numbers the items 1, 2, 3 and so on in list order. Next and Prev rely on indexes
            /// rising with list position, because each of them stops scanning at the first index
            /// past the cursor.
            /// </summary>
            public void resetIndex()
            {
                if (NewsList == null) return;

                int index = 0;

                foreach (NewsItem item in NewsList)
                {
                    item.index = ++index;
                }
            }

            /// <summary>
            /// Returns the first valid item after the cursor and moves the cursor onto it. When no
            /// such item remains, it returns null and leaves the cursor unchanged.
            /// </summary>
            public NewsItem Next()
            {
                NewsItem result = null;

                foreach (NewsItem item in NewsList)
                {
                    if (item.index > itemIdx && item.isValidNews())
                    {
                        result = item;

                        itemIdx = result.index;

                        break;
                    }
                }

                return result;
            }

            /// <summary>
            /// Example: items 1 to 4 with item 3 expired and the cursor on 4. The scan keeps 1,
            /// then 2, skips 3 and stops at 4, so item 2 is returned and becomes the cursor. If
            /// nothing before the cursor is valid, index stays 0 and null is returned.
            /// </summary>
            public NewsItem Prev()
            {
                NewsItem result = null;

                int index = 0;

                foreach (NewsItem item in NewsList)
                {
                    if (item.index >= itemIdx) break;

                    if (item.isValidNews())
                    {
                        result = item;

                        index = result.index;
                    }
                }

                if ((index > 0) && (index < itemIdx))
                {
                    itemIdx = index;
                }
                else
                {
                    result = null;
                }

                return result;
            }
        }

        /// <summary>
        /// Null until setNews parses a list; paging and button colouring both need it set.
        /// </summary>
        private News _news;

        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Windows 表單設計工具產生的程式碼

        /// <summary>
        /// 此為設計工具支援所需的方法 - 請勿使用程式碼編輯器修改
        /// 這個方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            this.pnlNewsTop = new System.Windows.Forms.Panel();
            this.btnNewsClose = new System.Windows.Forms.Button();
            this.lblNewsTitle = new System.Windows.Forms.Label();
            this.lblNewsIcon = new System.Windows.Forms.Label();
            this.pnlNewsContent = new System.Windows.Forms.Panel();
            this.btnNewsNext = new System.Windows.Forms.Button();
            this.btnNewsPrev = new System.Windows.Forms.Button();
            this.tbNews = new System.Windows.Forms.TextBox();
            this.pnlNewsFooter = new System.Windows.Forms.Panel();
            this.pnlNewsTop.SuspendLayout();
            this.pnlNewsContent.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlNewsTop
            // 
            this.pnlNewsTop.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(183)))), ((int)(((byte)(228)))), ((int)(((byte)(0)))));
            this.pnlNewsTop.Controls.Add(this.btnNewsClose);
            this.pnlNewsTop.Controls.Add(this.lblNewsTitle);
            this.pnlNewsTop.Controls.Add(this.lblNewsIcon);
            this.pnlNewsTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlNewsTop.Location = new System.Drawing.Point(0, 0);
            this.pnlNewsTop.Name = "pnlNewsTop";
            this.pnlNewsTop.Size = new System.Drawing.Size(351, 35);
            this.pnlNewsTop.TabIndex = 0;
            // 
            // btnNewsClose
            // 
            this.btnNewsClose.FlatAppearance.BorderSize = 0;
            this.btnNewsClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnNewsClose.Image = global::TelvaTo.Properties.Resources.LoginClose;
            this.btnNewsClose.Location = new System.Drawing.Point(329, 0);
            this.btnNewsClose.Name = "btnNewsClose";
            this.btnNewsClose.Size = new System.Drawing.Size(22, 23);
            this.btnNewsClose.TabIndex = 4;
            this.btnNewsClose.UseVisualStyleBackColor = true;
            this.btnNewsClose.Click += new System.EventHandler(this.btnNewsClose_Click);
            this.btnNewsClose.MouseEnter += new System.EventHandler(this.btnNewsClose_MouseEnter);
            this.btnNewsClose.MouseLeave += new System.EventHandler(this.btnNewsClose_MouseLeave);
            // 
            // lblNewsTitle
            // 
            this.lblNewsTitle.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblNewsTitle.Font = new System.Drawing.Font("新細明體", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.lblNewsTitle.ForeColor = System.Drawing.Color.White;
            this.lblNewsTitle.Location = new System.Drawing.Point(38, 0);
            this.lblNewsTitle.Name = "lblNewsTitle";
            this.lblNewsTitle.Size = new System.Drawing.Size(287, 35);
            this.lblNewsTitle.TabIndex = 1;
            this.lblNewsTitle.Text = "歡迎使用翰林行動大師";
            this.lblNewsTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblNewsIcon
            // 
            this.lblNewsIcon.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblNewsIcon.Image = global::TelvaTo.Properties.Resources.Telledor;
            this.lblNewsIcon.Location = new System.Drawing.Point(0, 0);
            this.lblNewsIcon.Name = "lblNewsIcon";
            this.lblNewsIcon.Size = new System.Drawing.Size(38, 35);
            this.lblNewsIcon.TabIndex = 1;
            // 
            // pnlNewsContent
            // 
            this.pnlNewsContent.Controls.Add(this.btnNewsNext);
            this.pnlNewsContent.Controls.Add(this.btnNewsPrev);
            this.pnlNewsContent.Controls.Add(this.tbNews);
            this.pnlNewsContent.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlNewsContent.Location = new System.Drawing.Point(0, 35);
            this.pnlNewsContent.Name = "pnlNewsContent";
            this.pnlNewsContent.Size = new System.Drawing.Size(351, 290);
            this.pnlNewsContent.TabIndex = 2;
            // 
            // btnNewsNext
            // 
            this.btnNewsNext.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(184)))), ((int)(((byte)(226)))), ((int)(((byte)(46)))));
            this.btnNewsNext.FlatAppearance.BorderSize = 0;
            this.btnNewsNext.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnNewsNext.Font = new System.Drawing.Font("新細明體", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(136)));
            this.btnNewsNext.Location = new System.Drawing.Point(230, 222);
            this.btnNewsNext.Name = "btnNewsNext";
            this.btnNewsNext.Size = new System.Drawing.Size(95, 40);
            this.btnNewsNext.TabIndex = 1;
            this.btnNewsNext.Text = "下一則";
            this.btnNewsNext.UseVisualStyleBackColor = false;
            this.btnNewsNext.Click += new System.EventHandler(this.NewsChanged);
            // 
            // btnNewsPrev
            // 
            this.btnNewsPrev.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(228)))), ((int)(((byte)(229)))));
            this.btnNewsPrev.FlatAppearance.BorderSize = 0;
            this.btnNewsPrev.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnNewsPrev.Location = new System.Drawing.Point(125, 222);
            this.btnNewsPrev.Name = "btnNewsPrev";
            this.btnNewsPrev.Size = new System.Drawing.Size(95, 40);
            this.btnNewsPrev.TabIndex = 4;
            this.btnNewsPrev.Text = "上一則";
            this.btnNewsPrev.UseVisualStyleBackColor = false;
            this.btnNewsPrev.Click += new System.EventHandler(this.NewsChanged);
            // 
            // tbNews
            // 
            this.tbNews.Location = new System.Drawing.Point(25, 19);
            this.tbNews.Multiline = true;
            this.tbNews.Name = "tbNews";
            this.tbNews.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.tbNews.Size = new System.Drawing.Size(300, 185);
            this.tbNews.TabIndex = 4;
            // 
            // pnlNewsFooter
            // 
            this.pnlNewsFooter.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(183)))), ((int)(((byte)(228)))), ((int)(((byte)(0)))));
            this.pnlNewsFooter.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlNewsFooter.Location = new System.Drawing.Point(0, 305);
            this.pnlNewsFooter.Name = "pnlNewsFooter";
            this.pnlNewsFooter.Size = new System.Drawing.Size(351, 20);
            this.pnlNewsFooter.TabIndex = 3;
            // 
            // NewsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(351, 325);
            this.Controls.Add(this.pnlNewsFooter);
            this.Controls.Add(this.pnlNewsContent);
            this.Controls.Add(this.pnlNewsTop);
            this.Name = "NewsForm";
            this.Shown += new System.EventHandler(this.NewsForm_Shown);
            this.pnlNewsTop.ResumeLayout(false);
            this.pnlNewsContent.ResumeLayout(false);
            this.pnlNewsContent.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private Panel pnlNewsTop;
        private Panel pnlNewsContent;
        private Button btnNewsNext;
        private Button btnNewsPrev;
        private TextBox tbNews;
        private Panel pnlNewsFooter;
        private Label lblNewsTitle;
        private Label lblNewsIcon;
        private Button btnNewsClose;

        private NewsForm()
        {
            InitializeComponent();

            initUI();
        }

        /// <summary>
        /// Fixes the popup's window style and its size of 350 by 330 after the designer layout,
        /// which sets a client size of 351 by 325.
        /// </summary>
        protected void initUI()
        {
            this.ShowInTaskbar = false;

            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;

            this.TopMost = true;

            this.Width = 350;

            this.Height = 330;

            _news = null;
        }

        /// <summary>
        /// The constructor is private, so this property is the only way to get the form.
        /// </summary>
        public static NewsForm Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new NewsForm();
                }

                return _instance;
            }
        }

        /// <summary>
        /// Shows the date, title and message on separate lines. A null item leaves the text box as
        /// it was and returns false.
        /// </summary>
        protected bool showNews(NewsItem ni)
        {
            bool result = false;

            if (ni == null) return result;

            tbNews.Text = string.Format("{0}\r\n{1}\r\n{2}", ni.displayDate, ni.title, ni.msg);

            result = true;

            return result;
        }

        /// <summary>
        /// The button background doubles as the enabled state: green (184, 226, 46) when a valid
        /// item exists in that direction, grey (223, 228, 229) otherwise. NewsChanged checks this
        /// colour to ignore clicks. The text turns light grey on a grey button and black on a green
        /// one.
        /// </summary>
        protected void resetButtonStatus()
        {
            Color prevNewsBtnColor = (_news.canGoPrev() ?
                                                Color.FromArgb(184, 226, 46)
                                                :
                                                Color.FromArgb(223, 228, 229)
                                            );

            Color nextNewsBtnColor = (_news.CanGoNext() ?
                                                Color.FromArgb(184, 226, 46)
                                                :
                                                Color.FromArgb(223, 228, 229)
                                            );
            
            if(btnNewsPrev.BackColor != prevNewsBtnColor)
            {
                this.btnNewsPrev.BackColor = prevNewsBtnColor;
            }
            
            if (btnNewsNext.BackColor != nextNewsBtnColor)
            {
                this.btnNewsNext.BackColor = nextNewsBtnColor;
            }

            if (btnNewsPrev.BackColor == Color.FromArgb(223, 228, 229))
            {
                btnNewsPrev.ForeColor = Color.FromArgb(180, 180, 180);
            }
            else
            {
                btnNewsPrev.ForeColor = Color.Black;
            }

            if (btnNewsNext.BackColor == Color.FromArgb(223, 228, 229))
            {
                btnNewsNext.ForeColor = Color.FromArgb(180, 180, 180);
            }
            else
            {
                btnNewsNext.ForeColor = Color.Black;
            }
        }

        /// <summary>
        /// Clears the text first, so failed or empty input leaves an empty box. Returns true only
        /// when a first valid item was found and shown; any exception from parsing or paging is
        /// caught and gives false.
        /// </summary>
        public bool setNews(string newsJson)
        {
            bool result = false;

            tbNews.Text = string.Empty;

            if (string.IsNullOrEmpty(newsJson)) return result;

            try
            {
                _news = JsonConvert.DeserializeObject<News>(newsJson);

                if (_news != null)
                {
                    // Renumbering must come before Next, because items arrive with -1 from their
                    // constructor or with whatever index the JSON carried, while the cursor starts
                    // at 0.
                    _news.resetIndex();

                    NewsItem firstItem = _news.Next();

                    if (firstItem == null) return result;

                    result = showNews(firstItem);
                }

                resetButtonStatus();
            }
            catch (Exception)
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Shared click handler for both paging buttons, which it tells apart by Name. A click on a
        /// grey button is ignored. Otherwise the cursor moves, the button colours are recomputed
        /// for the new position, and the item is shown; if the move found nothing, the old text
        /// stays.
        /// </summary>
        private void NewsChanged(object sender, EventArgs e)
        {
            Button btnSender = (Button)sender;

            if (btnSender == null) return;

            if (btnSender.BackColor == Color.FromArgb(223, 228, 229)) return;

            string name = btnSender.Name;

            NewsItem nextItem = null;

            if (name == this.btnNewsPrev.Name)
            {
                nextItem = _news.Prev();
            }
            else if (name == this.btnNewsNext.Name)
            {
                nextItem = _news.Next();
            }

            resetButtonStatus();

            showNews(nextItem);
        }

        /// <summary>
        /// Hiding leaves the form undisposed, so Instance can show it again.
        /// </summary>
        private void btnNewsClose_Click(object sender, EventArgs e)
        {
            this.Hide();
        }

        /// <summary>
        /// Centres the form on the primary screen: a screen 1920 pixels wide and a client width of
        /// 350 give Left = 785.
        /// </summary>
        private void NewsForm_Shown(object sender, EventArgs e)
        {
            this.Left = (Screen.PrimaryScreen.Bounds.Width - this.ClientSize.Width) / 2;

            this.Top = (Screen.PrimaryScreen.Bounds.Height - this.ClientSize.Height) / 2;
        }

        private void btnNewsClose_MouseEnter(object sender, EventArgs e)
        {
            if (sender == null) return;

            try
            {
                Button btnSender = (Button)sender;

                // Each read of a resource makes a new bitmap, so the one replaced is let go.
                Image old = btnSender.Image;

                btnSender.Image = Properties.Resources.LoginCloseHover;

                old?.Dispose();
            }
            catch (Exception)
            { }
        }

        private void btnNewsClose_MouseLeave(object sender, EventArgs e)
        {
            if (sender == null) return;

            try
            {
                Button btnSender = (Button)sender;

                // Restores the normal image and releases the hover bitmap for the same reason as
                // in MouseEnter. A sender that is not a Button throws on the cast, and the catch
                // ignores it.
                Image old = btnSender.Image;

                btnSender.Image = Properties.Resources.LoginClose;

                old?.Dispose();
            }
            catch (Exception)
            { }
        }
    }
}
