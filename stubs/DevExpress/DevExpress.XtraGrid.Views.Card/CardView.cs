// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System;
using System.Collections.Generic;
using System.Data;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid.Views.Card
{
    /// <summary>The card view of a grid: shown here as the table view, with the card options kept.</summary>
    public partial class CardView : GridView
    {
        public CardView() { OptionsView = new CardOptionsView(); OptionsBehavior = new CardOptionsBehavior(); }
        public CardView(DevExpress.XtraGrid.GridControl grid) : this() { GridControl = grid; }
        public new CardOptionsView OptionsView { get; private set; }
        public new CardOptionsBehavior OptionsBehavior { get; private set; }
        public string CardCaptionFormat { get; set; }
        public int CardWidth { get; set; }
    }
}
