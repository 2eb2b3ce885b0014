using static DorleRia.General.Sys.Logger;
using DorleRia.General.SysInterfaces;
using DorleRia.General.SysInterfaces.Progress;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;
using DorleRia.General.UI.Properties;

namespace DorleRia.General.UI {
  /// <summary>
  /// Класс формы, представляющей собой двойной индикатор процесса выполнения ресурсоемкой операции, работающей в отдельном потоке.
  /// </summary>
  public class DoubleProgress : BaseForm, IDoubleProgress {
    /// <summary>
    /// Конструктор класса.
    /// </summary>
    public DoubleProgress() {
      // The designer setup must run first, because InitializeComponentOwn reads the size of the
      // inner control it creates.
      InitializeComponent();

      InitializeComponentOwn();
    }

    #region Implementation of ICommandProgress interface members.
    /// <summary>
    /// Свойство. Показывает возможность вызова метода интерфейса BeginInvoke() элемента, взаимодействующего 
    /// с методами интерфейса ICommandProgress. Необходимо учитывать, что операция взаимодействия с 
    /// интерфейсом ICommandProgress - всегда должна быть межпоточной (т.к. выполняется исключительно в другом потоке).
    /// </summary>
    public bool IsInvokeAccepted {
      get {
        // Cross-thread calls are posted only when the form handle exists and the inner control
        // accepts invocation as well; otherwise they are dropped.
        return (IsHandleCreated && m_doubleprogressProgress.IsInvokeAccepted);
      }
    }

    /// <summary>
    /// Свойство. По данным свойствам выполняется синхронизация прогресса.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public virtual IProgressStatus IProgressStatusSource {
      [DebuggerStepThrough]
      get {
        return m_doubleprogressProgress.IProgressStatusSource;
      }
    }

    /// <summary>
    /// Свойство. По данным свойствам выполняется синхронизация прогресса.
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public virtual IProgressStatus IProgressStatusTarget {
      [DebuggerStepThrough]
      get {
        return m_doubleprogressProgress.IProgressStatusTarget;
      }
    }

    /// <summary>
    /// Метод, возвращающий интервал индексов (индексы соответствуют строкам вывода информации в таблице внутреннего индикатора).
    /// </summary>
    /// <returns>Интервал индексов, от минимального до максимального.</returns>
    public virtual DorleRia.General.SysInterfaces.Interval GetIndexInterval() {
      // Reads are forwarded directly without marshaling, unlike SetErrorText, ClearErrorText and
      // Deinit.
      return GetIndexInterval_Do();
    }

    /// <summary>
    /// Метод, задающий описание внутреннего индикатора.
    /// </summary>
    /// <param name="sDescription">Значение описания внутреннего индикатора, отображающее за какой-либо объект он отвечает (целью чего и является).</param>
    public virtual void SetDescription(string sDescription) {
      SetDescription_Do(sDescription);
    }

    /// <summary>
    /// Метод, задающий интервал индексов (индексы соответствуют строкам вывода информации в таблице внутреннего индикатора).
    /// </summary>
    /// <param name="nBeginIndex">Минимальное значение индекса.</param>
    /// <param name="nEndIndex">Максимальное значение индекса.</param>
    public virtual void SetIndexInterval(int nBeginIndex, int nEndIndex) {
      SetIndexInterval_Do(nBeginIndex, nEndIndex);
    }

    /// <summary>
    /// Метод, задающий интервал индексов (индексы соответствуют строкам вывода информации в таблице внутреннего индикатора).
    /// </summary>
    /// <param name="intervalIndex">Интервал индексов, от минимального до максимального.</param>
    public virtual void SetIndexInterval(DorleRia.General.SysInterfaces.Interval intervalIndex) {
      SetIndexInterval_Do(intervalIndex);
    }

    /// <summary>
    /// Метод, задающий текстовую информацию, выводимую в клиентскую область (в таблицу) формы внутреннего индикатора процесса выполнения.
    /// </summary>
    /// <param name="sMessage">Собственно текстовая информация, выводимая в клиентскую область формы внутреннего индикатора.</param>
    public virtual void SetMessage(string sMessage) {
      SetMessage_Do(sMessage);
    }

    /// <summary>
    /// Метод, возвращающий текстовую информацию, выводимую в клиентскую область (в таблицу) формы внутреннего индикатора процесса выполнения.
    /// </summary>
    public virtual string GetMessage() {
      return GetMessage_Do();
    }

    /// <summary>
    /// Метод, возвращающий интервал шагов выполнения задачи.
    /// </summary>
    /// <returns>Интервал шагов выполнения задачи, от минимального до максимального.</returns>
    public virtual DorleRia.General.SysInterfaces.Interval GetStepInterval() {
      return GetStepInterval_Do();
    }

    /// <summary>
    /// Метод, задающий заголовок формы.
    /// </summary>
    /// <param name="sCaption">Значение заголовка формы.</param>
    public virtual void SetCaption(string sCaption) {
      SetCaption_Do(sCaption);
    }

    /// <summary>
    /// Метод, возвращающий текущий шаг выполнения задачи.
    /// </summary>
    public virtual int GetCurrentStep() {
      return GetCurrentStep_Do();
    }

    /// <summary>
    /// Метод, задающий текущий индекс.
    /// </summary>
    /// <param name="nIndex">Значение индекса.</param>
    public virtual void SetCurrentIndex(int nIndex) {
      SetCurrentIndex_Do(nIndex);
    }

    /// <summary>
    /// Метод, возвращающий заголовок формы.
    /// </summary>
    public virtual string GetCaption() {
      return GetCaption_Do();
    }

    /// <summary>
    /// Метод, задающий текущий шаг выполнения задачи.
    /// </summary>
    /// <param name="nStep">Значение шага.</param>
    public virtual void SetCurrentStep(int nStep) {
      SetCurrentStep_Do(nStep);
    }

    /// <summary>
    /// Метод, задающий интервал шагов выполнения задачи.
    /// </summary>
    /// <param name="nBeginStep">Минимальное значение шага.</param>
    /// <param name="nEndStep">Максимальное значение шага.</param>
    public virtual void SetStepInterval(int nBeginStep, int nEndStep) {
      SetStepInterval_Do(nBeginStep, nEndStep);
    }

    /// <summary>
    /// Метод, задающий интервал шагов выполнения задачи.
    /// </summary>
    /// <param name="intervalStep">Интервал шагов выполнения задачи, от минимального до максимального.</param>
    public virtual void SetStepInterval(DorleRia.General.SysInterfaces.Interval intervalStep) {
      SetStepInterval_Do(intervalStep);
    }

    /// <summary>
    /// Метод, возвращающий описание внутреннего индикатора.
    /// </summary>
    public virtual string GetDescription() {
      return GetDescription_Do();
    }

    /// <summary>
    /// Метод, возвращающий текущий индекс.
    /// </summary>
    public virtual int GetCurrentIndex() {
      return GetCurrentIndex_Do();
    }

    /// <summary>
    /// Метод, задающий текст ошибки.
    /// </summary>
    /// <param name="text">Значение ошибки.</param>
    public virtual void SetErrorText(string text) {
      // When called from another thread and the form cannot accept invoke, the call is silently
      // dropped and nothing is queued.
      if (InvokeRequired) {
        if (IsInvokeAccepted) {
          // Асинхронный вызов завершения операции (асинхронный, чтобы собственный поток, вызвавший метод 
          // мог сразу закончить выполнение, не дожидаясь завершения выполнения метода в потоке таблицы-индикатора.
          BeginInvoke(new SetErrorText_ICommandProgress_Invoker(
              SetErrorText_Do), new object[] { text });
        }
      }
      else {
        SetErrorText_Do(text);
      }
    }

    /// <summary>
    /// Метод, очищающий текст ошибки.
    /// </summary>
    public virtual void ClearErrorText() {
      // The same drop rule as SetErrorText applies when invoke is not yet accepted.
      if (InvokeRequired) {
        if (IsInvokeAccepted) {
          // Асинхронный вызов завершения операции (асинхронный, чтобы собственный поток, вызвавший метод 
          // мог сразу закончить выполнение, не дожидаясь завершения выполнения метода в потоке таблицы-индикатора.
          BeginInvoke(new ClearErrorText_ICommandProgress_Invoker(
              ClearErrorText_Do));
        }
      }
      else {
        ClearErrorText_Do();
      }
    }
    #endregion

    #region Implementation of ISynchronizedObj interface members.
    /// <summary>
    /// Свойство. Возвращает признак синхронизации доступа к объекту.
    /// </summary>
    public bool IsSynchronized {
      get {
        return m_doubleprogressProgress.IsSynchronized;
      }
    }

    /// <summary>
    /// Свойство. Возвращает критическую секцию синхронизации доступа к объекту.
    /// </summary>
    public object SyncRoot {
      get {
        return m_doubleprogressProgress.SyncRoot;
      }
    }
    #endregion

    #region Implementation of IProgressStatus interface members.
    /// <summary>
    /// Метод инициализации прогресса.
    /// </summary>
    public virtual void Init() {
      // Init is not marshaled. Init_Do ends with a modal ShowDialog, so this call blocks the
      // calling thread until the form closes.
      Init_Do();
    }

    /// <summary>
    /// Метод деинициализации прогресса.
    /// </summary>
    public virtual void Deinit() {
      // Deinit posted from a worker thread is asynchronous, so the form may still be open when
      // this returns.
      if (m_pendingDeinit.Defer()) {
        // The dialog is not shown yet; it is closed as soon as it appears.
        return;
      }
      if (InvokeRequired) {
        if (IsInvokeAccepted) {
          // Асинхронный вызов завершения операции (асинхронный, чтобы собственный поток могущий выполняться добавления в список или удаления строк мог 
          // не дожидаясь завершения выполнения метода Deinit() поймать исключение.
          BeginInvoke(new Deinit_IProgressStatus_Invoker(
              Deinit_Do));
        }
      }
      else {
        Deinit_Do();
      }
    }

    /// <summary>
    /// Метод, вызываемый для перерисовки прогресса.
    /// </summary>
    public virtual void RepaintProgress() {
      RepaintProgress_Do();
    }

    /// <summary>
    /// Свойство. Возвращает/задает возможность аборта выполнения задачи.
    /// </summary>
    public virtual bool AbortEnable {
      get {
        return m_doubleprogressProgress.AbortEnable;
      }
      set {
        m_doubleprogressProgress.AbortEnable = value;
      }
    }

    /// <summary>
    /// Свойство. Возвращает/задает значения помошника, изображаемого / представляющего собой прогресс.
    /// </summary>
    public virtual IProgressHelper ProgressImageHelper {
      get {
        return m_doubleprogressProgress.ProgressImageHelper;
      }
      set {
        m_doubleprogressProgress.ProgressImageHelper = value;
      }
    }
    #endregion

    #region Implementation of IProgressStatus interface members.
    /// <summary>
    /// Событие, сигнализирующее о том, что считано значение для абортирования операции из формы прогресса.
    /// </summary>
    public virtual event DorleRia.General.SysInterfaces.EventHandlerAdv Abort;
    #endregion


    /// <summary>
    /// Метод обработчика события Abort (отмены) операции.
    /// </summary>
    /// <param name="sender">Объект-отправитель сообщения.</param>
    /// <param name="e">Аргументы сообщения.</param>
    protected virtual void OnAbort(object sender, DorleRia.General.SysInterfaces.EventArgsAdv e) {
      // Если обработчики присоединены.
      if (Abort != null) {
        // Вызвать обработчики.
        Abort(this, e);
      }
    }
    #region Implementation of the methods of the IDoubleProgress interface
    public int AddProgress()
    {
      // Any call to this method throws.
      throw new Exception("The method or operation is not implemented.");
    }
    #endregion


    private void InitializeComponentOwn() {
      // Overrides the designer caption with the resource header when it is present.
      if (CommonUI_ProgressHeader != null) {
        this.Text = CommonUI_ProgressHeader;
      }

      // Заголовок окна Прогресса
      // Корректировка размера окна прогресса.
      ResizeForm();
    }

    /// <summary>
    /// Обработчик события изменения размера элемента прогресса.
    /// </summary>
    /// <param name="sender">Объект, инициировавший событие (в данном случае  элемент прогресса.</param>
    /// <param name="e">Аргументы события.</param>
    private void progressExCtrl_SizeChanged(object sender, System.EventArgs e) {
      // Обработать изменения размера
      ResizeForm();
    }

    /// <summary>
    /// Метод, изменяющий размер формы представления прогресса.
    /// </summary>
    private void ResizeForm() {
      // Присвоить новый размер форме.
      this.ClientSize = m_doubleprogressProgress.Size;
    }

    public static readonly string CommonUI_ProgressHeader = Resources.CommonUI_ProgressHeader;
    public static readonly string FormProgressEx_ErrorText = Resources.FormProgressEx_ErrorText;
    #region Logic of the methods of interface ICommandProgress.

    private DorleRia.General.SysInterfaces.Interval GetIndexInterval_Do() {
      return m_doubleprogressProgress.GetIndexInterval();
    }

    private void SetDescription_Do(string sDescription) {
      m_doubleprogressProgress.SetDescription(sDescription);
    }

    private void SetIndexInterval_Do(int nBeginIndex, int nEndIndex) {
      m_doubleprogressProgress.SetIndexInterval(nBeginIndex, nEndIndex);
    }

    private void SetIndexInterval_Do(DorleRia.General.SysInterfaces.Interval intervalIndex) {
      m_doubleprogressProgress.SetIndexInterval(intervalIndex);
    }

    private void SetMessage_Do(string sMessage) {
      m_doubleprogressProgress.SetMessage(sMessage);
    }

    private string GetMessage_Do() {
      return m_doubleprogressProgress.GetMessage();
    }

    private DorleRia.General.SysInterfaces.Interval GetStepInterval_Do() {
      return m_doubleprogressProgress.GetStepInterval();
    }

    private void SetCaption_Do(string sCaption) {
      m_doubleprogressProgress.SetCaption(sCaption);
    }

    private int GetCurrentStep_Do() {
      return m_doubleprogressProgress.GetCurrentStep();
    }

    private void SetCurrentIndex_Do(int nIndex) {
      m_doubleprogressProgress.SetCurrentIndex(nIndex);
    }

    private string GetCaption_Do() {
      return m_doubleprogressProgress.GetCaption();
    }

    private void SetCurrentStep_Do(int nStep) {
      m_doubleprogressProgress.SetCurrentStep(nStep);
    }

    private void SetStepInterval_Do(int nBeginStep, int nEndStep) {
      m_doubleprogressProgress.SetStepInterval(nBeginStep, nEndStep);
    }

    private void SetStepInterval_Do(DorleRia.General.SysInterfaces.Interval intervalStep) {
      m_doubleprogressProgress.SetStepInterval(intervalStep);
    }

    private string GetDescription_Do() {
      return m_doubleprogressProgress.GetDescription();
    }

    private int GetCurrentIndex_Do() {
      return m_doubleprogressProgress.GetCurrentIndex();
    }

    private void SetErrorText_Do(string text) {
      // The caption switches to the error title while error text is shown; ClearErrorText_Do
      // restores the progress header.
      this.Text = FormProgressEx_ErrorText;
      m_doubleprogressProgress.SetErrorText(text);
    }

    private void ClearErrorText_Do() {
      m_doubleprogressProgress.ClearErrorText();
      if (CommonUI_ProgressHeader != null) {
        this.Text = CommonUI_ProgressHeader;
      }
    }
    #endregion

    #region Logic of the methods of interface IProgressStatus.
    private void Init_Do() {
      // The Abort handler is attached before the dialog opens and detached in Deinit_Do, so
      // handlers do not pile up across repeated runs.
      m_doubleprogressProgress.Abort += OnAbort;

      m_doubleprogressProgress.Init();

      // Modal: returns only after Deinit_Do closes the form or the user cancels.
      ShowDialog();
    }

    private void Deinit_Do() {
      m_doubleprogressProgress.Abort -= OnAbort;

      m_doubleprogressProgress.Deinit();

      // Closes the modal dialog opened in Init_Do, which lets Init return.
      Close();
    }

    private void RepaintProgress_Do() {
      m_doubleprogressProgress.RepaintProgress();
    }

    protected override void OnVisibleChanged(EventArgs e) {
      base.OnVisibleChanged(e);
      m_pendingDeinit.VisibleChanged(this, Deinit_Do);
    }
    #endregion
  
    private System.ComponentModel.IContainer components;

    /// <summary>
    /// Компонент, представляющий собой двойной индикатор состояния прогресса выполнения ресурсоемкой операции.
    /// </summary>
    private DoubleProgressCtrl m_doubleprogressProgress;

    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Свойство. Элемент, в потоке которого (который не равен потоку создания элемента) предполагается вызывать методы доступа.
    /// </summary>
    public Control InvokedControl {
      get {
        return m_InvokedControl;
      }

      // Assignment is by reference identity only; nothing else in this form reads the value.
      set {
        // Если старое и новое значения не равны.
        if (!ReferenceEquals(m_InvokedControl, value)) {
          // Задать новое значение.
          m_InvokedControl = value;
        }
      }
    }

    /// <summary>
    /// Параметр. Элемент, в потоке которого предполагается выполнение запросов.
    /// </summary>
    private Control m_InvokedControl = null;

    private readonly PendingDeinit m_pendingDeinit = new PendingDeinit();

    private void InitializeComponent()
    {
            this.m_doubleprogressProgress = new DorleRia.General.UI.DoubleProgressCtrl();
            this.SuspendLayout();
            // 
            // m_doubleprogressProgress
            // 
            this.m_doubleprogressProgress.AbortEnable = true;
            this.m_doubleprogressProgress.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_doubleprogressProgress.IsDefault = true;
            this.m_doubleprogressProgress.Location = new System.Drawing.Point(0, 0);
            this.m_doubleprogressProgress.Name = "m_doubleprogressProgress";
            this.m_doubleprogressProgress.ProgressImageHelper = null;
            this.m_doubleprogressProgress.Size = new System.Drawing.Size(392, 152);
            this.m_doubleprogressProgress.TabIndex = 0;
            this.m_doubleprogressProgress.SizeChanged += new System.EventHandler(this.progressExCtrl_SizeChanged);
            // 
            // DoubleProgress
            // 
            this.AcceptButton = this.m_doubleprogressProgress;
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.CancelButton = this.m_doubleprogressProgress;
            this.ClientSize = new System.Drawing.Size(392, 152);
            this.Controls.Add(this.m_doubleprogressProgress);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DoubleProgress";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = DorleRia.General.UI.Properties.Resources.Common_UI_DoubleProgress_Text;
            this.ResumeLayout(false);

    }
  }
}
