/*
 * Shows the pages of the document held in m_pdf as one thumbnail child control per page, laid out
 * in wrapping rows, and lets the user select, activate, delete and drag-move pages. Initialize,
 * which the PDF setter also calls, hooks the document's FireRefresh event and builds the thumbs.
 * m_pdf_RefreshEvent then rebuilds or re-highlights thumbs when the document reports a change,
 * while m_internalRefreshReason mutes that handler during changes the control starts itself. The
 * mouse and key handlers keep m_selectedThumbs, m_lastSelectedThumb and m_lastActivatedThumb in
 * step with each thumb's State flags. They raise PageSelected, PageActivated, DeleteSelectedPages
 * and ShowMessage with 1-based page numbers, while the thumbs store 0-based ones.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Cyritra.PDFCreator
{
    using Cyritra.PDFCreatorAx;

    /// <summary>
    /// Summary description for IacThumbnailView.
    /// </summary>
    [ToolboxItem(true)]
    [ToolboxBitmap(typeof(IacThumbnailView))]
    public class IacThumbnailView : System.Windows.Forms.UserControl
    {
        #region Public Types

        /// <summary>
        /// Message IDs carried in ShowMessage arguments. thumb_MouseMove sends _NonCntForbidden
        /// when a drag starts from a selection with gaps. thumb_KeyDown sends _DelAllForbidden when
        /// Delete would remove every page.
        /// </summary>
        public enum acThumbnailViewShowMsgConsts
        {
            acThumbnailViewShowMsgConsts_None,
            acThumbnailViewShowMsgConsts_NonCntForbidden,
            acThumbnailViewShowMsgConsts_DelAllForbidden
        };

        /// <summary>
        /// All four events share one argument type. Only the callers of PageActivated and
        /// DeleteSelectedPages read Cancel back after the handlers return.
        /// </summary>
        public delegate void PageActivatedEventHandler( object sender, acThumbnailViewEvenArgs e );
        public delegate void DeleteSelectedPagesEventHandler( object sender, acThumbnailViewEvenArgs e );
        public delegate void PageSelectedEventHandler( object sender, acThumbnailViewEvenArgs e );
        public delegate void ShowMessageEventHandler( object sender, acThumbnailViewEvenArgs e );

        /// <summary>
        /// Summary description for acThumbnailViewEvenArgs.
        /// </summary>
        public class acThumbnailViewEvenArgs : EventArgs
        {
            /// <summary>
            /// Page is 1-based when this control fills it in, -1 after a Shift range selection, and
            /// 0 with the parameterless constructor.
            /// </summary>
            private int m_page = 0;
            private acPageThumb.acPageThumbStates m_prevThumbState = acPageThumb.acPageThumbStates.None;
            private acPageThumb.acPageThumbStates m_currThumbState = acPageThumb.acPageThumbStates.None;
            private bool m_cancel = false;
            private acThumbnailViewShowMsgConsts m_message = acThumbnailViewShowMsgConsts.acThumbnailViewShowMsgConsts_None;
            /// <summary>
            /// True here and in the parameterless constructor, false in the three-argument one. The
            /// message paths set it true before raising ShowMessage and read it afterwards, so a
            /// handler that clears it suppresses the built-in MessageBox.
            /// </summary>
            private bool m_showDefaultMessage = true;

            /// <summary>
            /// Used for ShowMessage arguments, which refer to no particular page.
            /// </summary>
            public acThumbnailViewEvenArgs()
            {
                m_page = 0;
                m_prevThumbState = acPageThumb.acPageThumbStates.None;
                m_currThumbState = acPageThumb.acPageThumbStates.None;
                m_message = acThumbnailViewShowMsgConsts.acThumbnailViewShowMsgConsts_None;
                m_showDefaultMessage = true;
            }

            /// <summary>
            /// Leaves m_cancel at its initializer value of false, so handlers start from "not
            /// cancelled".
            /// </summary>
            public acThumbnailViewEvenArgs( int page, acPageThumb.acPageThumbStates prevState, acPageThumb.acPageThumbStates currState )
            {
                m_page = page;
                m_prevThumbState = prevState;
                m_currThumbState = currState;
                m_message = acThumbnailViewShowMsgConsts.acThumbnailViewShowMsgConsts_None;
                m_showDefaultMessage = false;
            }

            public int Page
            {
                get { return m_page; }
                set { m_page = value; }
            }

            public acPageThumb.acPageThumbStates PrevThumbState
            {
                get { return m_prevThumbState; }
                set { m_prevThumbState = value; }
            }

            public acPageThumb.acPageThumbStates CurrThumbState
            {
                get { return m_currThumbState; }
                set { m_currThumbState = value; }
            }

            /// <summary>
            /// Handlers set this to veto an activation or a deletion. The control ignores it after
            /// PageSelected and ShowMessage.
            /// </summary>
            public bool Cancel
            {
                get { return m_cancel; }
                set { m_cancel = value; }
            }

            public acThumbnailViewShowMsgConsts MessageID
            {
                get { return m_message; }
                set { m_message = value; }
            }
            public bool ShowDefaultMessage
            {
                get { return m_showDefaultMessage; }
                set { m_showDefaultMessage = value; }
            }
        }

        #endregion Public Types

        #region Public Members, Properties, and Methods

        /// <summary>
        /// Each event stays null until something subscribes, and the On* methods check for null
        /// before invoking.
        /// </summary>
        public event PageActivatedEventHandler PageActivated = null;
        public event DeleteSelectedPagesEventHandler DeleteSelectedPages = null;
        public event PageSelectedEventHandler PageSelected = null;
        public event ShowMessageEventHandler ShowMessage = null;

        /// <summary>
        /// Thumb size factor, in percent.
        /// </summary>
        private int m_thumbSizeFactor = 14;
        /// <summary>
        /// m_margin is the gap before the first thumb at the left and top, and also the room kept
        /// free at the right edge when deciding to wrap. m_horzPadding separates thumbs in a row
        /// and m_vertPadding separates rows.
        /// </summary>
        private int m_margin = 6;
        private int m_horzPadding = 10;
        private int m_vertPadding = 10;

        #endregion

        #region PDF Creator ThumbnailView Private Members

        /// <summary>
        /// Non-null only between Initialize and Reset; IsInitialized reports exactly this.
        /// </summary>
        private PDFCreator m_pdf;

        /// <summary>
        /// A DragSize rectangle centred on the mouse-down point, in the thumb's own coordinates;
        /// Empty means no drag is armed. thumb_MouseMove starts a drag only once the pointer leaves
        /// this box, so small jitters during a click don't start one.
        /// </summary>
        private System.Drawing.Rectangle m_dragBoxFromMouseDown;
        private Point m_screenOffset;

        /// <summary>
        /// Thumbs whose Selected flag this control has set. After inserts that can break order the
        /// list is sorted, and code then reads [0] and [Count-1] as the first and last selected
        /// pages.
        /// </summary>
        private System.Collections.ArrayList m_selectedThumbs = new System.Collections.ArrayList();
        /// <summary>
        /// m_lastSelectedThumb is the thumb most recently added to the selection; Return/Space
        /// activates it and Delete reports its page. m_lastActivatedThumb carries the Activated
        /// flag, which is cleared from it before another thumb is activated so the flag moves
        /// instead of piling up.
        /// </summary>
        private acPageThumb m_lastSelectedThumb = null;
        private acPageThumb m_lastActivatedThumb = null;

        /// <summary>
        /// Set true around the activation in thumb_Click and around page deletion, so that the
        /// document's refresh callback returns at once instead of rebuilding thumbs in the middle
        /// of the control's own operation.
        /// </summary>
        private bool m_internalRefreshReason = false;

        #endregion Cmpdf ThumbnailView Private Members

        #region Component Designer generated code

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// IacThumbnailView Constructor
        /// </summary>
        public IacThumbnailView()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // disposing is false on the finalizer path, where other managed objects must not be
            // touched, so the unhooking from the document happens only on explicit disposal.
            if ( disposing )
            {
                if( components != null )
                    components.Dispose();
                Reset();                                // the document no longer calls a disposed control
            }
            base.Dispose( disposing );
        }
        #endregion


        // each instance of this class handles it's own delegate
        OnFireRefreshDelegate m_refreshEventHandler = null;

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();

            this.AllowDrop = true;
            this.BackColor = System.Drawing.Color.White;
            this.Name = "IacThumbnailView";
            this.Size = new System.Drawing.Size(240, 416);

            this.Load += new System.EventHandler(this.IacThumbnailView_Load);
            this.SizeChanged += new System.EventHandler(this.IacThumbnailView_SizeChanged);
            this.Click += new System.EventHandler(this.IacThumbnailView_Click);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.IacThumbnailView_Paint);
            this.DragOver += new System.Windows.Forms.DragEventHandler(this.IacThumbnailView_DragOver);
            this.ResumeLayout(false);

        }
        #endregion

        #region Cmpdf ThumbnailView Public Methods

        /// <summary>
        /// Gets or sets the PDF Creator object.
        /// </summary>
        /// <value>Returns the currently referenced PDF Creator object (set with the Initialize method.</value>
        public PDFCreator PDF
        {
            get
            {
                return m_pdf;
            }
            // Assigning goes through Initialize, so even re-assigning the same object unhooks,
            // re-hooks and rebuilds every thumb. Assigning null only unhooks.
            set
            {
                Initialize( value );
            }
        }

        /// <summary>
        /// Sets a reference to the PDF Creator object.
        /// </summary>
        /// <param name="pdf">The PDF Creator object</param>
        /// <remarks>
        ///  Since PDF Creator's thumb view may be used to view the content of non-editable PDF files, this
        ///  method does not generate a PDF if none is currently available.
        /// </remarks>
        public void Initialize( PDFCreator pdf )
        {
            // This must come before m_pdf is replaced, because Reset unsubscribes from whatever
            // m_pdf currently refers to. Otherwise the old document would keep calling into this
            // control.
            Reset();                                    // removes event handlers

            m_pdf = pdf;
            if ( m_pdf != null )
            {
                // The delegate is kept in a field so Reset can unsubscribe it and can tell whether
                // a subscription exists.
                m_refreshEventHandler = new OnFireRefreshDelegate( this.m_pdf_RefreshEvent );
                m_pdf.FireRefresh += m_refreshEventHandler;
                // Thumbs must exist before AdjustSizing, which only positions child controls that
                // are already there.
                InitializeAllThumbs();
                AdjustSizing();
            }
        }


        /// <summary>
        /// Checks if the ThumbnailView object already has a reference to a
        /// PDF Creator object.
        /// </summary>
        public bool IsInitialized
        {
            get { return ( m_pdf == null ) ? false : true; }
        }

        /// <summary>
        /// Removes the reference to the PDF Creator object.
        /// </summary>
        /// <remarks>
        ///  The IacThumbnailView object removes its event handler from the PDF Creator object to prevent leaks
        ///  and exceptions.
        /// </remarks>
        public void Reset()
        {
            // Both fields are set together in Initialize and cleared together here, so a second
            // call does nothing.
            if ( m_pdf != null && m_refreshEventHandler != null )
            {
                m_pdf.FireRefresh -= m_refreshEventHandler;

                m_refreshEventHandler = null;
                m_pdf = null;
            }
        }

        #endregion Cmpdf ThumbnailView Public Methods

        #region Cmpdf ThumbnailView Private Methods

        // ---------------------------------------------------------------- //
        // Cmpdf ThumbnailView Private Methods ---------------------------- //
        // ---------------------------------------------------------------- //

        /// <summary>
        /// Re-initializes all page thumbnails.
        /// </summary>
        /// <remarks>
        ///  Called when e.g. pages are deleted or moved.
        /// </remarks>
        private void InitializeAllThumbs()
        {
            // The document's AutoRefresh is switched off for the rebuild and set back to its saved
            // value at the end, so the caller's setting survives.
            bool autoRefresh = m_pdf.Document.AutoRefresh;
            m_pdf.Document.AutoRefresh = false;

            // Clearing first and then adding one thumb per page in order keeps Controls[i] equal
            // to the thumb for zero-based page i. Later code indexes Controls directly by page
            // number, so it relies on this. The old thumbs are disposed, and the selection that
            // held them is emptied, so no later key or drop acts on their old page numbers.
            for( int i = this.Controls.Count - 1; i >= 0; i-- )
                this.Controls[i].Dispose();
            this.Controls.Clear();
            m_selectedThumbs.Clear();
            m_lastSelectedThumb = m_lastActivatedThumb = null;
            int pageCount = this.m_pdf.Document.PageCount;
            // Switched on only for the GetPage loop below. It is afterwards set to false, not to
            // any value it held before.
            IacAttribute attr = ( (IacObject)this.m_pdf.Document ).AttributeByName( "GetPagePtrNoReadContents" );  //optimization
            attr.Value = true;

            // Document pages are numbered from 1 and thumbs from 0, so page pageNum gets thumb
            // pageNum-1 at Controls index pageNum-1.
            for( int pageNum = 1; pageNum <= pageCount; pageNum++ )
            {
                acPageThumb thumb = new acPageThumb( pageNum - 1 );
                IacPage page = this.m_pdf.Document.GetPage( pageNum );
                int thumbX = (int)((IacObject)page).Attribute("Width").Value;
                int thumbY = (int)((IacObject)page).Attribute("Length").Value;

                // BigMul yields a long, so multiplying by 100 cannot overflow int. Convert.ToInt32
                // then throws OverflowException if that product exceeds the int range. Example: a
                // Width of 20000 gives 2,000,000 / 2000 = 1000.
                thumbX = System.Convert.ToInt32(System.Math.BigMul(thumbX, 100)) / 2000;
                thumbY = System.Convert.ToInt32(System.Math.BigMul(thumbY, 100)) / 2000;

                // Both steps use integer division and truncate. Continuing the example, 1000 * 14
                // / 100 = 140 pixels at the default factor of 14.
                thumb.Width = ( thumbX * m_thumbSizeFactor ) / 100;
                thumb.Height = ( thumbY * m_thumbSizeFactor ) / 100;

                // Every thumb gets its own handler subscriptions. The previous thumbs were
                // disposed above, so their subscriptions go with them.
                thumb.Click += new System.EventHandler( this.thumb_Click );
                thumb.KeyDown += new System.Windows.Forms.KeyEventHandler( this.thumb_KeyDown );

                thumb.MouseDown += new System.Windows.Forms.MouseEventHandler( this.thumb_MouseDown );
                thumb.MouseUp += new System.Windows.Forms.MouseEventHandler( this.thumb_MouseUp );
                thumb.MouseMove += new System.Windows.Forms.MouseEventHandler( this.thumb_MouseMove );
                thumb.GiveFeedback += new System.Windows.Forms.GiveFeedbackEventHandler( this.thumb_GiveFeedback );
                thumb.QueryContinueDrag += new System.Windows.Forms.QueryContinueDragEventHandler( this.thumb_QueryContinueDrag );
                thumb.DragOver += new System.Windows.Forms.DragEventHandler( this.thumb_DragOver );
                thumb.DragDrop += new System.Windows.Forms.DragEventHandler( this.thumb_DragDrop );
                thumb.DragEnter += new System.Windows.Forms.DragEventHandler( this.thumb_DragEnter );
                thumb.DragLeave += new System.EventHandler( this.thumb_DragLeave );

                // Add order fixes both the Controls index and the order in which AdjustSizing
                // places thumbs.
                this.Controls.Add( thumb );
            }

            attr.Value = false;       //restore the attribute

            m_pdf.Document.AutoRefresh = autoRefresh;
        }

        /// <summary>
        /// Keeps the thumbs in step with the document: it rebuilds when pages are added, removed or
        /// change state, moves selection and activation to the document's current page, scrolls to
        /// it, and repaints it when its view changes.
        /// </summary>
        private void m_pdf_RefreshEvent(object sender, EventArgs e)
        {
            if( m_internalRefreshReason ) return;

            // CurrentPage.PageNumber is 1-based, while the index into Controls is 0-based.
            int page = m_pdf.Document.CurrentPage.PageNumber;
            page--;                  //zero based when searching for thumbs

            bool redrawSelected = false;
            // The reason is handled as a bit set by casting it to int.
            acRefreshEventReasons reason = m_pdf.Document.RefreshEventReason;
            if( (int)reason == 64 )
            {
                // nothing todo - it's when the RefreshEvent will not fire more times
            }
            else
            {

                if( ( (int)reason & 0x5C10 ) != 0 )      // Content, Zoom or Location has changed
                {
                    redrawSelected = true;
                }

                bool bCountChanged = false;
                int currentCount = m_pdf.Document.PageCount;
                // A reason of exactly zero together with the document's Modified flag is what
                // marks a page count change here.
                if( (int)reason == 0 && ((IacObject)(m_pdf.Document)).Modified) bCountChanged = true;      // count + 1 or count - 1

                bool bStateChanged = false;
                // Either of the 0x80 or 0x100 bits also forces a full rebuild.
                if( ( (int)reason & 0x80 ) != 0 ||
                     ( (int)reason & 0x100 ) != 0 )
                    bStateChanged = true;

                // The rebuilt thumbs replace the old controls, so the single-thumb redraw below is
                // skipped.
                if( bCountChanged || bStateChanged )
                {
                    InitializeAllThumbs();
                    AdjustSizing();
                    redrawSelected = false;
                }

                // Relies on Controls[i] being the thumb for page i. After a rebuild,
                // m_lastActivatedThumb is null, so the branch below always runs and the new thumb
                // for the current page becomes selected and activated.
                acPageThumb currentThumb = (acPageThumb)this.Controls[page];
                if( currentThumb != m_lastActivatedThumb )
                {
                    if( m_lastActivatedThumb != null )
                        m_lastActivatedThumb.State &= ~acPageThumb.acPageThumbStates.Activated;
                    ClearSelection();
                    // Assigning replaces the whole State, which drops flags such as Highlighted
                    // rather than adding to them.
                    currentThumb.State = acPageThumb.acPageThumbStates.Selected | acPageThumb.acPageThumbStates.Activated;
                    m_selectedThumbs.Add( currentThumb );
                    m_lastSelectedThumb = m_lastActivatedThumb = currentThumb;
                    // convert indices from 0-based to 1-based
                    IacThumbnailView.acThumbnailViewEvenArgs iacargs =
                                    new IacThumbnailView.acThumbnailViewEvenArgs(
                                                            currentThumb.PageNumber + 1,
                                                            currentThumb.State,
                                                            currentThumb.State );

                    // Only PageSelected is raised here, because the page change came from the
                    // document and not from the user clicking a thumb.
                    OnPageSelected( iacargs );
                }

                // Runs even when the activated thumb did not change, so each refresh brings the
                // current page's thumb into view.
                this.ScrollControlIntoView( currentThumb );

                if( redrawSelected )
                {
                    currentThumb.ThumbBitmap = null;                   //forces redraw
                    currentThumb.Refresh();
                }
            }
        }

        /// <summary>
        /// Values below 4 are ignored, so the previous factor is kept. Example: setting 3 leaves
        /// 14, setting 20 stores 20. A new value only affects sizes at the next rebuild, such as
        /// RedrawAllThumbs.
        /// </summary>
        public int ThumbSizeFactor
        {
            get { return m_thumbSizeFactor; }
            set { m_thumbSizeFactor = (value < 4) ? m_thumbSizeFactor : value; }
        }

        /// <summary>
        /// Rebuilding clears the selection and both last-thumb references, because
        /// InitializeAllThumbs empties them.
        /// </summary>
        public void RedrawAllThumbs()
        {
            InitializeAllThumbs();
            AdjustSizing();
            this.Refresh();
        }

        /// <summary>
        /// Flow layout in Controls order. Example with a width of 240 and thumbs 85 wide: the first
        /// goes at x=6 and the second at x=101, since 101+85+6 = 192 fits. The third would end at
        /// 196+85+6 = 287 &gt; 240, so it wraps to x=6 on the next row.
        /// </summary>
        private void AdjustSizing()
        {
            Size wsz = this.Size;
            int curX = m_margin;
            int curY = m_margin;

            // maxY holds the tallest thumb laid out so far across all rows, and each row advance
            // adds that height plus m_vertPadding.
            int maxY = 0;
            int currRow = 1;

            foreach( Control cntrl in this.Controls )
            {
                if( curX + cntrl.Width + m_margin > wsz.Width )     //next run of the form
                {
                    curX = m_margin;                            //left border of form + margin
                    curY = curY + maxY + m_vertPadding;
                    currRow++;
                }

                cntrl.Left = curX;
                cntrl.Top = curY;

                maxY = Math.Max( maxY, cntrl.Height );
                curX = curX + cntrl.Width + m_horzPadding;
            }

            // Rows beyond the visible height can then be reached by scrolling.
            this.AutoScroll = true;
        }

        /// <summary>
        /// Rewraps the rows to the new width; thumb sizes stay the same.
        /// </summary>
        private void IacThumbnailView_SizeChanged(object sender, System.EventArgs e)
        {
            AdjustSizing();
        }

        /// <summary>
        /// Handles three kinds of click. Shift extends or collapses a range, Ctrl toggles one
        /// thumb, and a plain click asks PageActivated and, unless it is cancelled, activates and
        /// selects only the clicked thumb.
        /// </summary>
        public void thumb_Click(object sender, System.EventArgs e)
        {
            this.Focus();       //so we get key events

            acPageThumb thumb = (acPageThumb)sender;
            IacThumbnailView.acThumbnailViewEvenArgs PageSelectedArgs = null;

            bool bShiftDn = ( Control.ModifierKeys & Keys.Shift ) == Keys.Shift;
            bool bCtrlDn = ( Control.ModifierKeys & Keys.Control ) == Keys.Control ||
                            ( Control.ModifierKeys & Keys.ControlKey ) == Keys.ControlKey;

            if( bShiftDn == true )
            {
                acPageThumb firstThumb = null;
                acPageThumb lastThumb = null;

                // With an empty selection loPage is the clicked page and hiPage is -1. The else
                // branch below then turns this into the range from page 0 up to the clicked page,
                // so Shift-clicking page 4 selects pages 0 to 4.
                int loPage = thumb.PageNumber;
                int hiPage = -1;
                if( m_selectedThumbs.Count != 0 )
                {
                    firstThumb = ( acPageThumb )m_selectedThumbs[ 0 ];
                    lastThumb = ( acPageThumb )m_selectedThumbs[ m_selectedThumbs.Count - 1 ];

                    loPage = firstThumb.PageNumber;
                    hiPage = lastThumb.PageNumber;
                }

                // A Shift-click inside an existing multi-page range collapses the selection to the
                // clicked thumb. Example: with pages 2 to 5 selected, Shift-clicking page 3 leaves
                // only page 3.
                if( m_selectedThumbs.Count > 1 &&
                    loPage <= thumb.PageNumber && thumb.PageNumber <= hiPage )
                {
                    ClearSelection();
                    thumb.State |= acPageThumb.acPageThumbStates.Selected;
                    m_selectedThumbs.Add( thumb );
                    m_lastSelectedThumb = thumb;

                    PageSelectedArgs = new acThumbnailViewEvenArgs(
                   thumb.PageNumber + 1,
                   thumb.State,
                   thumb.State );

                    OnPageSelected( PageSelectedArgs );
                }
                else
                {
                    // Outside the range, the nearer end becomes the new boundary. Example: with 2
                    // to 5 selected and a click on 8, the range becomes 5 to 8 and the loop adds 6
                    // and 7. With a click on 0 the range becomes 0 to 2 and the loop adds 1. Both
                    // ends are excluded from the loop because they are already selected or were
                    // just added.
                    if( thumb.PageNumber < loPage )
                    {
                        hiPage = loPage;
                        loPage = thumb.PageNumber;
                    }
                    else if( thumb.PageNumber > hiPage )
                    {
                        loPage = hiPage;
                        hiPage = thumb.PageNumber;
                    }

                    thumb.State |= acPageThumb.acPageThumbStates.Selected;
                    m_selectedThumbs.Add( thumb );
                    m_lastSelectedThumb = thumb;

                    foreach( Control cntrl in this.Controls )
                    {
                        thumb = ( acPageThumb )cntrl;
                        if( thumb.PageNumber > loPage &&
                           thumb.PageNumber < hiPage )
                        {
                            if( ( thumb.State & acPageThumb.acPageThumbStates.Selected ) == 0 )
                            {
                                thumb.State |= acPageThumb.acPageThumbStates.Selected;
                                m_selectedThumbs.Add( thumb );
                            }
                        }
                    }

                    // The range loop appends in Controls order after the clicked thumb, so sorting
                    // restores the first/last ordering that other code reads.
                    m_selectedThumbs.Sort();
                    // Page -1 signals a range rather than a single page. The state values come
                    // from the last thumb the loop visited, because thumb was reused as the loop
                    // variable.
                    PageSelectedArgs = new acThumbnailViewEvenArgs(
                   -1,
                   thumb.State,
                   thumb.State );

                    OnPageSelected( PageSelectedArgs );
                }
            }
            else if( bCtrlDn == true )
            {
                // Deselecting with Ctrl raises no event and leaves m_lastSelectedThumb unchanged.
                if( ( thumb.State & acPageThumb.acPageThumbStates.Selected ) != 0 )
                {
                    thumb.State &= ~acPageThumb.acPageThumbStates.Selected;
                    m_selectedThumbs.Remove( thumb );
                    m_selectedThumbs.Sort();
                }
                else
                {
                    thumb.State |= acPageThumb.acPageThumbStates.Selected;
                    m_selectedThumbs.Add( thumb );
                    m_selectedThumbs.Sort();
                    m_lastSelectedThumb = thumb;

                    PageSelectedArgs = new acThumbnailViewEvenArgs(
                   thumb.PageNumber + 1,
                   thumb.State,
                   thumb.State );

                    OnPageSelected( PageSelectedArgs );
                }
            }
            else
            {
                ClearSelection();
                PageSelectedArgs = new acThumbnailViewEvenArgs(
                   thumb.PageNumber + 1,
                   thumb.State,
                   acPageThumb.acPageThumbStates.Activated );

                // The handler may switch the document's page, so the refresh callback is muted for
                // the duration; the control sets its own thumb state below instead.
                m_internalRefreshReason = true;
                OnPageActivated( PageSelectedArgs );
                m_internalRefreshReason = false;
                // If a handler cancels, the selection stays empty because it was cleared before
                // the event was raised.
                if( PageSelectedArgs.Cancel == false )
                {
                    if( m_lastActivatedThumb != null )
                        m_lastActivatedThumb.State &= ~acPageThumb.acPageThumbStates.Activated;
                    thumb.State = acPageThumb.acPageThumbStates.Selected | acPageThumb.acPageThumbStates.Activated;
                    m_selectedThumbs.Add( thumb );
                    m_lastSelectedThumb = m_lastActivatedThumb = thumb;

                    PageSelectedArgs = new acThumbnailViewEvenArgs(
                   thumb.PageNumber + 1,
                   thumb.State,
                   thumb.State );

                    OnPageSelected( PageSelectedArgs );
                    this.ScrollControlIntoView( thumb );
                }
            }

        }

        /// <summary>
        /// Arrow, Home and End keys pick a 0-based target page that SelectThumbForPage then
        /// selects, adding to the selection when Shift is held and replacing it otherwise.
        /// Return/Space, Delete and A act directly and leave page at -1, which SelectThumbForPage
        /// matches to no thumb, so nothing further happens.
        /// </summary>
        private void thumb_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            bool bShiftDn = ( Control.ModifierKeys & Keys.Shift ) == Keys.Shift;
            bool bCtrlDn = ( Control.ModifierKeys & Keys.Control ) == Keys.Control ||
                            ( Control.ModifierKeys & Keys.ControlKey ) == Keys.ControlKey;

            bool selectionChanged = true;
            acPageThumb thumb = null;
            IacThumbnailView.acThumbnailViewEvenArgs PageSelectedArgs = null;

            int page = -1;
            int selCount = m_selectedThumbs.Count;
            if( e.KeyCode == Keys.Left || e.KeyCode == Keys.Up )
            {
                // Left/Up moves to the page before the first selected one, or to the last thumb
                // when nothing is selected. At page 0 the target becomes -1 and the selection is
                // left as it is.
                if( selCount != 0 )
                {
                    thumb = ( acPageThumb )m_selectedThumbs[ 0 ];
                    page = thumb.PageNumber - 1;
                }
                else
                {
                    thumb = ( acPageThumb )this.Controls[ this.Controls.Count - 1 ];
                    page = thumb.PageNumber;
                }
            }
            else if( e.KeyCode == Keys.Right || e.KeyCode == Keys.Down )
            {
                if( selCount != 0 )
                {
                    // Right/Down moves past the last selected page, or to the first thumb when
                    // nothing is selected. Past the last page no thumb matches, so nothing
                    // changes.
                    thumb = ( acPageThumb )m_selectedThumbs[ m_selectedThumbs.Count - 1 ];
                    page = thumb.PageNumber + 1;
                }
                else
                {
                    thumb = ( acPageThumb )this.Controls[ 0 ];
                    page = thumb.PageNumber;
                }
            }
            else if( e.KeyCode == Keys.Return || e.KeyCode == Keys.Space )
            {
                // Activates the most recently selected thumb unless a PageActivated handler
                // cancels.
                if( m_lastSelectedThumb != null )
                {
                    PageSelectedArgs = new acThumbnailViewEvenArgs(
                        m_lastSelectedThumb.PageNumber + 1,
                        m_lastSelectedThumb.State,
                        m_lastSelectedThumb.State );

                    OnPageActivated( PageSelectedArgs );
                    if( PageSelectedArgs.Cancel == true )
                        selectionChanged = false;
                    else
                    {
                        if( m_lastActivatedThumb != null )
                            m_lastActivatedThumb.State &= ~acPageThumb.acPageThumbStates.Activated;
                        m_lastSelectedThumb.State |= acPageThumb.acPageThumbStates.Activated;
                        m_lastActivatedThumb = m_lastSelectedThumb;
                    }
                }
            }
            else if( e.KeyCode == Keys.Delete )
            {
                // SelectedPages yields 1-based page numbers, which are the numbers passed to
                // DeletePage.
                System.Collections.ArrayList delPages = new System.Collections.ArrayList(SelectedPages);

                if( delPages.Count > 0 )
                {
                    // At least one page must remain, so deletion is allowed only when fewer pages
                    // are selected than the document holds.
                    if( delPages.Count < PDF.Document.PageCount )
                    {
                        PageSelectedArgs = new acThumbnailViewEvenArgs(
                                                        m_lastSelectedThumb.PageNumber + 1,
                                                        m_lastSelectedThumb.State,
                                                        m_lastSelectedThumb.State);

                        OnDeleteSelectedPages(PageSelectedArgs);

                        if( PageSelectedArgs.Cancel == true )
                            selectionChanged = false;
                        else
                        {
                            m_internalRefreshReason = true;
                            // Deleting from the highest number down keeps the remaining numbers
                            // valid. Example: to delete pages 2 and 5, page 5 goes first; deleting
                            // 2 first would shift the old page 5 down to 4. The thumbs are rebuilt
                            // while the refresh callback is still muted.
                            delPages.Sort();
                            for( int i = delPages.Count - 1; i >= 0; i-- )
                            {
                                PDF.Document.DeletePage( (int)delPages[i], true );
                            }
                            RedrawAllThumbs();
                            m_internalRefreshReason = false;
                        }
                    }
                    else
                    {
                        // Every page is selected. A ShowMessage handler can clear
                        // ShowDefaultMessage to replace the built-in box.
                        PageSelectedArgs = new acThumbnailViewEvenArgs();
                        PageSelectedArgs.ShowDefaultMessage = true;
                        PageSelectedArgs.MessageID = acThumbnailViewShowMsgConsts.acThumbnailViewShowMsgConsts_DelAllForbidden;
                        OnShowMessage( PageSelectedArgs );
                        if ( PageSelectedArgs.ShowDefaultMessage == true )
                            MessageBox.Show( "Deleting all pages of the document is not allowed - at least one page must remain" );
                    }
                }
            }
            else if( e.KeyCode == Keys.Home )
            {
                thumb = ( acPageThumb )this.Controls[ 0 ];
                page = thumb.PageNumber;
            }
            else if( e.KeyCode == Keys.End )
            {
                thumb = ( acPageThumb )this.Controls[ this.Controls.Count - 1 ];
                page = thumb.PageNumber;
            }
            else if( e.KeyCode == Keys.Prior || e.KeyCode == Keys.Next )
            {
            }
            else if( e.KeyCode == Keys.A )
            {
                // Adds every thumb not yet selected and raises PageSelected once for each one
                // added. Thumbs that were already selected raise nothing.
                foreach( Control cntrl in this.Controls )
                {
                    thumb = ( acPageThumb )cntrl;
                    if( ( thumb.State & acPageThumb.acPageThumbStates.Selected ) == 0 )
                    {
                        thumb.State |= acPageThumb.acPageThumbStates.Selected;
                        m_selectedThumbs.Add( thumb );
                        m_lastSelectedThumb = thumb;
                        PageSelectedArgs = new acThumbnailViewEvenArgs(
                            thumb.PageNumber + 1,
                            thumb.State,
                            thumb.State );

                        OnPageSelected( PageSelectedArgs );
                    }
                }

                m_selectedThumbs.Sort();
            }
            else
                selectionChanged = false;

            // Shift held means the found thumb is added to the selection; otherwise it replaces
            // it.
            if( selectionChanged == true )
                SelectThumbForPage( page, !bShiftDn );          //selects thumb, scrolls to it, and fires OnPageSelected event

        }

        /// <summary>
        /// Only the Selected bit is cleared. Activated flags and m_lastSelectedThumb are left as
        /// they are.
        /// </summary>
        private void ClearSelection()
        {
            acPageThumb thumb;
            foreach( object o in m_selectedThumbs )
            {
                thumb = ( acPageThumb )o;
                thumb.State &= ~acPageThumb.acPageThumbStates.Selected;
            }

            m_selectedThumbs.Clear();
        }

        /// <summary>
        /// Searches the thumbs for the 0-based page number. When none matches, for example -1 or a
        /// number past the last page, it returns false and changes nothing, not even the existing
        /// selection. Sorting is needed only when adding, because after a clear the list holds a
        /// single thumb.
        /// </summary>
        private bool SelectThumbForPage( int page, bool clearSelectionFirst )
        {
            bool selected = false;
            acPageThumb thumb;

            foreach( Control cntrl in this.Controls )
            {
                thumb = ( acPageThumb )cntrl;

                if( thumb.PageNumber == page )
                {
                    if( clearSelectionFirst == true )
                        ClearSelection();

                    thumb.State |= acPageThumb.acPageThumbStates.Selected;
                    m_selectedThumbs.Add( thumb );
                    m_lastSelectedThumb = thumb;

                    if( clearSelectionFirst == false )
                        m_selectedThumbs.Sort();

                    this.ScrollControlIntoView( thumb );                //scroll to show selected thumb

                    acThumbnailViewEvenArgs PageSelectedArgs = new acThumbnailViewEvenArgs(
                        thumb.PageNumber + 1,
                        thumb.State,
                        thumb.State );

                    OnPageSelected( PageSelectedArgs );

                    selected = true;
                    break;
                }
            }

            return selected;
        }

        // this event raised whenever a page has been activated using keyboard or mouse, but before the PDF actually changes pages.
        // It allows the handler to set the cancel member to true to attempt to cancel the page change.
        protected void OnPageActivated( acThumbnailViewEvenArgs e )
        {
            // Handlers run synchronously, so any change they make to e, such as Cancel, is visible
            // to the caller as soon as this returns.
            if( PageActivated != null )
                PageActivated( this, e );
        }

        // this event raised whenever user has sent a delete command: args page member is the number of the first page to be deleted
        protected void OnDeleteSelectedPages( acThumbnailViewEvenArgs e )
        {
            if( DeleteSelectedPages != null )
                DeleteSelectedPages( this, e );
        }

        // this event raised whenever a page is selected, even if it wasn't activated.
        protected void OnPageSelected( acThumbnailViewEvenArgs e )
        {
            if( PageSelected != null )
                PageSelected( this, e );
        }

        protected void OnShowMessage( acThumbnailViewEvenArgs e )
        {
            if( ShowMessage != null )
                ShowMessage( this, e );
        }

        /// <summary>
        /// A drag is armed only if something is already selected. thumb_MouseMove additionally
        /// requires that the pressed thumb be one of the selected ones.
        /// </summary>
        private void thumb_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if( m_selectedThumbs.Count != 0 )
            {
                Size dragSize = SystemInformation.DragSize;
                m_dragBoxFromMouseDown = new System.Drawing.Rectangle(
                                                    new Point( e.X - dragSize.Width / 2, e.Y - dragSize.Height / 2 ),
                                                            dragSize);
            }
            else
                m_dragBoxFromMouseDown = System.Drawing.Rectangle.Empty;
        }

        /// <summary>
        /// Releasing the button disarms the drag, so later moves without a new press start nothing.
        /// </summary>
        private void thumb_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            m_dragBoxFromMouseDown = System.Drawing.Rectangle.Empty;
        }

        /// <summary>
        /// Starts a move drag once the left button is held, the pointer has left the drag box, the
        /// pressed thumb is selected and the selected pages form one run.
        /// </summary>
        private void thumb_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if( ( e.Button & MouseButtons.Left ) == MouseButtons.Left
                && m_selectedThumbs.Count != 0 )
            {
                if( m_dragBoxFromMouseDown != Rectangle.Empty &&
                   !m_dragBoxFromMouseDown.Contains( e.X, e.Y ) )
                {
                    if( !m_selectedThumbs.Contains( sender ) )
                        return;

                    // Checks that the selection is contiguous by walking the sorted list. Example:
                    // with pages 2, 3 and 5 selected, page 5 follows 3 but is not 4, so a message
                    // is shown and no drag starts.
                    int prevPage = -1;
                    acPageThumb thumb;
                    foreach( object o in m_selectedThumbs )
                    {
                        thumb = ( acPageThumb )o;
                        if( prevPage != -1 )
                            if( (thumb.PageNumber) != ( prevPage + 1 ) )
                            {
                                IacThumbnailView.acThumbnailViewEvenArgs PageSelectedArgs = new acThumbnailViewEvenArgs();
                                PageSelectedArgs.ShowDefaultMessage = true;
                                PageSelectedArgs.MessageID = acThumbnailViewShowMsgConsts.acThumbnailViewShowMsgConsts_NonCntForbidden;
                                OnShowMessage( PageSelectedArgs );
                                if ( PageSelectedArgs.ShowDefaultMessage == true )
                                    MessageBox.Show( "Sorry, you may only start a drag move operation with a contiguous range of selected pages." );
                                return;
                        }
                        prevPage = thumb.PageNumber;
                    }

                    m_screenOffset = SystemInformation.WorkingArea.Location;
                    // DoDragDrop blocks until the drop ends and carries the pressed thumb as data.
                    // After a Move result the pages have been reordered, so the thumbs are
                    // rebuilt, which also clears the selection.
                    DragDropEffects dropEffect = this.DoDragDrop( sender, DragDropEffects.Move );
                    if( dropEffect == DragDropEffects.Move )
                    {
                        InitializeAllThumbs();
                        AdjustSizing();
                    }
                }
            }
        }

        /// <summary>
        /// Leaving the arguments untouched keeps the default drag cursors.
        /// </summary>
        private void thumb_GiveFeedback(object sender, System.Windows.Forms.GiveFeedbackEventArgs e)
        {
        }

        /// <summary>
        /// Leaving the arguments untouched keeps the default decision to continue or drop.
        /// </summary>
        private void thumb_QueryContinueDrag(object sender, System.Windows.Forms.QueryContinueDragEventArgs e)
        {
        }


        /// <summary>
        /// Refusing the drop over selected thumbs prevents moving pages onto themselves.
        /// </summary>
        private void thumb_DragOver(object sender, System.Windows.Forms.DragEventArgs e)
        {
            if( m_selectedThumbs.Contains( sender ) )
            {
                e.Effect = DragDropEffects.None;						// if dragovering over the currently dragged item...
            }
            else
            {
                e.Effect = DragDropEffects.Move;						//...else allow it
            }
        }

        /// <summary>
        /// Allowing Move over the control's own background keeps the move cursor while the pointer
        /// crosses gaps between thumbs.
        /// </summary>
        private void IacThumbnailView_DragOver(object sender, System.Windows.Forms.DragEventArgs e)
        {
            e.Effect = DragDropEffects.Move;
        }

        private void thumb_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            // Drops onto a thumb that is part of the dragged selection, and drops of anything but
            // a dragged thumb, do nothing.
            if( !m_selectedThumbs.Contains( sender ) && e.Data.GetDataPresent( typeof( acPageThumb ) ) )
            {
                // Relies on the selection being sorted and contiguous, as checked when the drag
                // started. MovePages gets the 1-based first page, the number of pages and the
                // 1-based page of the drop thumb. Example: with 0-based pages 2 and 3 selected and
                // a drop on thumb 6, the call is MovePages(3, 2, 7).
                acPageThumb firstSel = ( acPageThumb )m_selectedThumbs[ 0 ];
                acPageThumb beforeThumb = ( acPageThumb )sender;

                m_pdf.Document.MovePages( firstSel.PageNumber + 1, m_selectedThumbs.Count, beforeThumb.PageNumber + 1 );
            }
        }

        /// <summary>
        /// Highlights only thumbs that could accept the drop. thumb_DragLeave removes the highlight
        /// again, and after a move the rebuilt thumbs start without it.
        /// </summary>
        private void thumb_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
        {
            if( !m_selectedThumbs.Contains( sender ) )
            {
                acPageThumb thumb = ( acPageThumb )sender;
                thumb.State |= acPageThumb.acPageThumbStates.Highlighted;
            }
        }

        private void thumb_DragLeave(object sender, System.EventArgs e)
        {
            if( !m_selectedThumbs.Contains( sender ) )
            {
                acPageThumb thumb = ( acPageThumb )sender;
                if ( (thumb.State & acPageThumb.acPageThumbStates.Highlighted ) != 0 )
                    thumb.State &= ~acPageThumb.acPageThumbStates.Highlighted;
            }
        }

        /// <summary>
        /// base.OnPaint raises the Paint event, so IacThumbnailView_Paint fills the area white
        /// first and the sunken border is drawn over it afterwards.
        /// </summary>
        protected override void OnPaint( PaintEventArgs pe )
        {
            base.OnPaint( pe );

            ControlPaint.DrawBorder3D( pe.Graphics, 0, 0, Size.Width, this.Size.Height, Border3DStyle.Sunken );
        }

        /// <summary>
        /// Get or set the multi-selection pages array. 
        ///  It's a array of selected page numbers. The indexing is 1-based
        ///   i.e. SelectedPages[1] is the first page, SelectedPages[2] is the second page.
        /// </summary>
        public int[] SelectedPages
        {
            // Element 0 holds the first entry of m_selectedThumbs, and each value is a 1-based
            // page number. The order follows the list, which is sorted after most additions.
            get
            {
                int i = 0;
                int[] pagesArray = new int[m_selectedThumbs.Count];
                acPageThumb thumb;
                foreach( object o in m_selectedThumbs )
                {
                    thumb = ( acPageThumb )o;

                    pagesArray[ i++ ] = thumb.PageNumber + 1;
                }

                return pagesArray;
            }
            // Each 1-based value is turned into a 0-based thumb index and added, with PageSelected
            // raised per thumb found. Numbers with no matching thumb are skipped. Example: {1, 3}
            // selects thumbs 0 and 2.
            set
            {
                ClearSelection();

                foreach( int i in value )
                {
                    SelectThumbForPage(i - 1, false);
                }
            }
        }

        public void ScrollPageThumbIntoView(int pageNumber)
        {
            // adjust the page number to be 1 based.
            if ( ( pageNumber < 1 ) || ( pageNumber > Controls.Count) ) return;
            // Relies on Controls[i] being the thumb for page i. Numbers outside 1 to
            // Controls.Count return early without scrolling.
            acPageThumb currAcThumb = ( acPageThumb )this.Controls[pageNumber - 1];
            this.ScrollControlIntoView( currAcThumb );                //scroll to show selected thumb
        }

        #endregion Cmpdf ThumbnailView Private Methods

        /// <summary>
        /// Only the invalidated clip rectangle is filled, so white shows in the gaps between
        /// thumbs.
        /// </summary>
        private void IacThumbnailView_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            e.Graphics.FillRectangle( Brushes.White, e.ClipRectangle );
        }

        private void IacThumbnailView_Load(object sender, System.EventArgs e)
        {
        }

        private void IacThumbnailView_Click(object sender, System.EventArgs e)
        {
        }


    }
}
