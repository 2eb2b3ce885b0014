using DevExpress.XtraEditors;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;
using System;
using System.Windows.Forms;

namespace DorleRia.General.UI.MigrationWizard.Controls {
    /// <summary>
    /// Контроллер опций 1-й страницы помощника миграции.
    /// </summary>
    public partial class MigrationMainOptionsCtrl : Base.UCBaseDC {

        #region Fields...

        /// <summary>
        /// Источник БД.
        /// </summary>
        private DBInd m_SourceDB;
        /// <summary>
        /// Является ли БД-цель пустой?..
        /// </summary>
        private bool m_bIsTargetEmpty;
        /// <summary>
        /// Режим управления БД цели.
        /// </summary>
        private ManageModeInd m_ManageMode;

        private bool _checkOptionsPending;

        #endregion

        /// <summary>
        /// Конструктор класса.
        /// </summary>
        public MigrationMainOptionsCtrl() {

            // The designer controls must exist before MyInitializeComponent sets them.
            InitializeComponent();

            // Checking the objects box here raises CheckedChanged, which runs CheckOptions while
            // ManageMode and IsTargetEmpty still hold their default values. Callers that set those
            // later need to call CheckOptions again.
            MyInitializeComponent();
        }

        /// <summary>
        /// Инициализация состояния контроллера.
        /// </summary>
        private void MyInitializeComponent( ) {

            this.ceMigrateObjects.Checked = true;

            if ( !this.ceReplaceExistingData.Enabled ) {
                this.ceReplaceExistingData.Checked = false;
            }
        }

        /// <summary>
        /// Обработчик изменения режима миграции объектов.
        /// </summary>
        public void CheckOptions() {

            // Changing Enabled or Checked here can raise CheckedChanged on other boxes, and some
            // of those handlers call back into this method. The flag makes any nested call return
            // at once, so the rules are applied in a single pass.
            if ( this._checkOptionsPending ) {
                return;
            }
            
            this._checkOptionsPending = true;
            try {

                // The preserve panel is only shown in migration mode. It is docked to the top and
                // auto-sized, so hiding it also closes up its space.
                this.panelPreserveData.Visible = this.ManageMode == ManageModeInd.eMigrationMode;

                this.ceMigratePermissions.Enabled = this.ceMigrateObjects.Checked;
                this.cePreservePermissions.Enabled = this.ceMigrateObjects.Checked;

                this.ceForceDrop.Enabled = this.ceMigrateObjects.Checked;
                this.cePreserveData.Enabled = this.ceMigrateObjects.Checked;
                this.ceReplaceExistingData.Enabled = this.ceMigrateData.Checked;

                this.cePerformRunstats.Enabled = this.ceMigrateObjects.Checked || this.ceMigrateData.Checked;
                // When the target is empty there is nothing to drop or keep, so both boxes are
                // disabled whatever the objects box says. These two lines decide the final state
                // of both boxes.
                this.ceForceDrop.Enabled = !this.IsTargetEmpty && this.ceMigrateObjects.Checked;
                this.cePreserveData.Enabled = !this.IsTargetEmpty && this.ceMigrateObjects.Checked;

                // IR # 152576:
                if ( this.ManageMode == ManageModeInd.eRunstatsMode ) {

                    // In runstats mode this replaces the rule set a few lines above, so only the
                    // data box decides whether runstats is available.
                    this.cePerformRunstats.Enabled = this.ceMigrateData.Checked;

                    if ( !this.cePerformRunstats.Enabled ) {
                        // The getter already reports false for a disabled box. Unchecking it here
                        // also keeps the box from showing a tick that has no effect.
                        this.cePerformRunstats.Checked = false;
                    }
                }

            } finally {
                
                // This is reset in finally so that an exception cannot leave the flag set, which
                // would make every later call return without doing anything.
                this._checkOptionsPending = false;
            }
        }

        /// <summary>
        /// Обработчик события смены состояния CheckEdit.
        /// </summary>
        /// <param name="sender">Источник события.</param>
        /// <param name="e">Параметры события.</param>
        private void checkEdit1_CheckedChanged(object sender, EventArgs e) {
            this.CheckOptions();
        }

        #region Properties...

        /// <summary>
        /// Режим управления связанной целевой БД.
        /// </summary>
        public ManageModeInd ManageMode {

            set{ this.m_ManageMode = value; }
            get { return this.m_ManageMode; }
        }

        /// <summary>
        /// Является ли текущая операция миграцией?..
        /// </summary>
        public bool IsMigrate {

            set {

                if ( !value ) {
                    // Only false changes the caption. Passing true leaves the caption as it is and
                    // does not put back the designer text.
                    this.ceMigrateObjects.Text = "Compare objects";
                }
            }
        }

        /// <summary>
        /// Позволена ли опция "включать зависимых".
        /// </summary>
        public bool Uses {

            set { this.ceIncludeRefTo_Uses.Checked = value; }
            // Like the other getters that test Enabled, this gives the effective value: a box that
            // is checked but disabled counts as false.
            get { return this.ceIncludeRefTo_Uses.Checked && this.ceIncludeRefTo_Uses.Enabled; }
        }

        /// <summary>
        /// Позволена ли опция "включать связанных".
        /// </summary>
        public bool UsedBy {

            set { this.ceIncludeRefBy_UsedBy.Checked = value; }
            get { return this.ceIncludeRefBy_UsedBy.Checked && this.ceIncludeRefBy_UsedBy.Enabled; }
        }

        /// <summary>
        /// Позволена ли опция множественной миграции.
        /// </summary>
        public bool Multiple {

            set { this.ceMultiple.Checked = value; }
            get { return this.ceMultiple.Checked; }
        }

        /// <summary>
        /// Перенести разрешения?..
        /// </summary>
        public bool MigratePermissions {

            set { this.ceMigratePermissions.Checked = value; }
            get { return this.ceMigratePermissions.Checked && this.ceMigratePermissions.Enabled; }
        }

        /// <summary>
        /// Сохранить существующие разрешения?
        /// </summary>
        public bool PreservePermissions {

            set { this.cePreservePermissions.Checked = value; }
            get { return this.cePreservePermissions.Checked && this.cePreservePermissions.Enabled; }
        }

        /// <summary>
        /// Предохранить данные целевой БД?
        /// </summary>
        public bool IsReserve {

            set { this.cePreserveData.Checked = value; }
            get { return this.cePreserveData.Checked && this.cePreserveData.Enabled; }
        }

        /// <summary>
        /// Всегда генерировать команды манипуляции данными/утилиты?
        /// </summary>
        public bool AlwaysGenerateDmlComands {

            set { this.ceAlwaysGenerateDmlComands.Checked = value; }
            get { return this.ceAlwaysGenerateDmlComands.Checked; }
        }

        /// <summary>
        /// Выполнять перенос определений объектов?
        /// </summary>
        public bool IsMigrateObjects {

            set{ this.ceMigrateObjects.Checked = value; }
            get { return this.ceMigrateObjects.Checked; }
        }

        /// <summary>
        /// Следует ли удалить объекты?
        /// </summary>
        public bool IsForceDrop {

            set { this.ceForceDrop.Checked = value; }
            get { return this.ceForceDrop.Checked && this.ceForceDrop.Enabled; }
        }

        /// <summary>
        /// Выполнять перенос данных?
        /// </summary>
        public bool IsMigrateData {

            set { this.ceMigrateData.Checked = value; }
            get { return this.ceMigrateData.Checked && this.ceMigrateData.Enabled; }
        }

        /// <summary>
        /// Выполнять перенос статистики объектов?
        /// </summary>
        public bool IsMigrateStatistics {

            set { this.ceMigrateStatistics.Checked = value; }
            get { return this.ceMigrateStatistics.Checked && this.ceMigrateStatistics.Enabled; }
        }

        /// <summary>
        /// Позволить перенос статистики объектов?
        /// </summary>
        public bool AllowMigrateStatistics {

            // Disabling the box makes IsMigrateStatistics return false even if the box is still
            // checked.
            set { this.ceMigrateStatistics.Enabled = value; }
            get { return this.ceMigrateStatistics.Enabled; }
        }

        /// <summary>
        /// Выполнять сбор статзаницы?
        /// </summary>
        public bool IsPerformRunStats {

            set { this.cePerformRunstats.Checked = value; }
            get { return this.cePerformRunstats.Checked && this.cePerformRunstats.Enabled; }
        }

        /// <summary>
        /// Высвечиваемая таблица целевой БД не пуста?
        /// </summary>
        public bool IsEmtyTablesTarget {

            // This value comes from the replace-existing-data box, which is enabled only while the
            // migrate-data box is checked.
            set { this.ceReplaceExistingData.Checked = value; }
            get { return this.ceReplaceExistingData.Checked && this.ceReplaceExistingData.Enabled; }
        }

        /// <summary>
        /// Источник обмена данными.
        /// </summary>
        public DBInd SourceDB {

            set { this.m_SourceDB = value; }
            get { return this.m_SourceDB; }
        }

        /// <summary>
        /// Является ли БД-цель пустой?..
        /// </summary>
        public bool IsTargetEmpty {

            set { this.m_bIsTargetEmpty = value; }
            get { return this.m_bIsTargetEmpty; }
        }

        #endregion

        #region On Ctrl...
            
        /// <summary>
        /// Обработчик состояния галочки Preserve Data.
        /// </summary>
        /// <param name="sender">CheckEdit</param>
        /// <param name="e">Аргументы события.</param>
        private void ceForceDrop_CheckedChanged( object sender, EventArgs e) {

            // This only acts when a box becomes checked, so the two options are never both on, but
            // both may be off. For example, checking drop unchecks preserve; preserve then raises
            // the event with Checked false, so the handler does nothing more and no loop occurs.
            if ( ((CheckEdit)sender).Checked ) {

                if( sender == this.ceForceDrop){
                    this.cePreserveData.Checked = !this.ceForceDrop.Checked;
                    return;
                }

                this.ceForceDrop.Checked = !this.cePreserveData.Checked;
            }
        }

        /// <summary>
        /// Обработчик взаимных состояний галочек Migrate и Runstats Statistics.
        /// </summary>
        /// <param name="sender">CheckEdit</param>
        /// <param name="e">Аргументы события.</param>
        private void ceMigrateStatistics_CheckedChanged( object sender, EventArgs e ) {

            // This keeps the same one-way exclusion between migrating statistics and running
            // runstats: checking one clears the other, and unchecking changes nothing.
            if( ((CheckEdit)sender).Checked ){
                
                if( sender == this.ceMigrateStatistics ){
                    this.cePerformRunstats.Checked = !this.ceMigrateStatistics.Checked;
                    return;
                }

                this.ceMigrateStatistics.Checked = !this.cePerformRunstats.Checked;
            }
        }
        #endregion
   }
}
