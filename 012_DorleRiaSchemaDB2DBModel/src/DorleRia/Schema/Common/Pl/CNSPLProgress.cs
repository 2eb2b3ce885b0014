/*
 * Tracks a command's progress (caption, description, message, index, step) and pushes every change
 * to an ICommandProgress sink. It then raises an executing event through the root manager, passing
 * the sink or, when the sink is cloneable, a clone of it. Each property setter calls Refresh, so
 * every assignment produces one event. Init splits the sink's remaining interval into equal
 * fractional increments, and DoStep accumulates them and advances Index. Nothing reaches the sink
 * until Progress is assigned, and exceptions raised while updating it are swallowed.
 */
using System;
using System.Globalization;
using DorleRia.General.SysInterfaces;
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.Common.Pl
{
	public sealed class CNSPLProgress : ICloneable
	{
		private readonly ICNSRootManager m_iRootManager;
		private ICommandProgress         m_iProgress;
		/// <summary>
		/// Fractional running position and per-step increment, both set by Init and advanced by
		/// DoStep.
		/// </summary>
		private double                   m_dProgress = 0.0;
		private double                   m_dDelta = 0.0;
		private string                   m_sCaption;
		private string                   m_sDescription;
		private string          		  m_sMessage;
		/// <summary>
		/// Starts at 100; Reset sets it to 0 and Init recomputes it.
		/// </summary>
		private int                      m_nAll = 100;
		private int	    				  m_nIndex = 0;
		private int   	    			  m_nStep = 0;
		private CommandExecutingEventArgs.CallbackFlagInd m_indFlag = CommandExecutingEventArgs.CallbackFlagInd.Undefined;

		public ICNSRootManager RootManager { get {return m_iRootManager;}}
		/// <summary>
		/// Falls back to a NonAbstractRootManager so a root manager is never null.
		/// </summary>
		public CNSPLProgress() : this(new CNSRootManager.NonAbstractRootManager())
		{
		}
		[System.Diagnostics.DebuggerStepThrough]
		public CNSPLProgress(ICNSRootManager iRootManager)
		{
			if (iRootManager == null)
			{
				throw new ApplicationException("Wrong parameters in DBProgress constructor.");
			}
			m_iRootManager = iRootManager;
		}

		[System.Diagnostics.DebuggerStepThrough]
		public CNSPLProgress(ICNSRootManager iRootManager, CommandExecutingEventArgs.CallbackFlagInd indFlag)
		{
			if (iRootManager == null)
			{
				throw new ApplicationException("Wrong parameters in DBProgress constructor.");
			}
			m_iRootManager = iRootManager;
			m_indFlag = indFlag;
		}

		public ICommandProgress Progress
		{
			get { return m_iProgress; }
			set { m_iProgress = value; }
		}

		public string Caption
		{
			get { return m_sCaption; }
			set 
			{ 
				m_sCaption = value;
				this.Refresh();
			}
		}

		public string Description
		{
			get { return m_sDescription; }
			set 
			{ 
				m_sDescription = value;
				this.Refresh();
			}
		}

		public string Message
		{
			get { return m_sMessage; }
			set 
			{ 
				m_sMessage = value;
				this.Refresh();
			}
		}

		public int Index
		{
			get { return m_nIndex; }
			set 
			{ 
				// This is only an assertion; a negative value is still stored and refreshed.
				AssertConfig.NSDebug.False(
					AssertConfig.SwitchOn, value < 0, 
					AssertError.SetMessageFormat("Current steps is less than 0", value.ToString(CultureInfo.InvariantCulture))
					);

				m_nIndex = value;
				this.Refresh();
			}
		}
		/// <summary>
		/// Unlike the setter, this does not call Refresh.
		/// </summary>
		public void ResetIndex()
		{
			if (m_iProgress != null)
			{
				m_nIndex = m_iProgress.GetIndexInterval().Begin;
			}
			else
			{
				m_nIndex = 0;
			}
		}
		public int Step
		{
			get { return m_nStep; }
			set 
			{
				m_nStep = value;
				this.Refresh();
			}
		}

		/// <summary>
		/// Both interval properties return 100 when no sink is attached.
		/// </summary>
		public int IndexInterval_Begin_End
		{
			get 
			{
				if (m_iProgress != null)
				{
					return m_iProgress.GetIndexInterval().End - m_iProgress.GetIndexInterval().Begin;
				}
				return 100;
			}
		}
		public int IndexInterval_Current_End
		{
			get 
			{
				if (m_iProgress != null)
				{
					return m_iProgress.GetIndexInterval().End - m_iProgress.GetIndexInterval().Current;
				}
				return 100;
			}
		}

		public CommandExecutingEventArgs.CallbackFlagInd CallbackFlag
		{
			get { return m_indFlag; }
			set { m_indFlag = value; }
		}
		/// <summary>
		/// Clears the flag to Undefined as well, then one Refresh pushes the emptied texts to the
		/// sink.
		/// </summary>
		public void Reset()
		{
			m_dDelta = 0;
			m_dProgress = 0;
			m_indFlag = CommandExecutingEventArgs.CallbackFlagInd.Undefined;
			m_nAll = 0;
			ResetIndex();
			m_nStep = 0;
			m_sCaption = string.Empty;
			m_sDescription = string.Empty;
			m_sMessage = string.Empty;
			this.Refresh();
		}

		/// <summary>
		/// Example: Current 20, End 100, 4 steps gives m_nAll 80 and m_dDelta 20.0. A missing sink
		/// or a StepsCount of 0 or less leaves the old values in place.
		/// </summary>
		public void Init(int StepsCount)
		{
			try
			{
				if (m_iProgress != null && StepsCount > 0)
				{
					m_dProgress = m_iProgress.GetIndexInterval().Current;
					m_nAll = m_iProgress.GetIndexInterval().End - m_iProgress.GetIndexInterval().Current;
					m_dDelta = (double)m_nAll / StepsCount;
				}
			}
			catch (Exception)
			{
			}
		}
		/// <summary>
		/// Continuing that example, the first call raises m_dProgress to 40 and sets Index to 40.
		/// Convert.ToInt32 rounds halves to even, and Index changes only when the rounded value
		/// exceeds the sink's Current.
		/// </summary>
		public void DoStep()
		{
			try
			{
				if (m_iProgress != null)
				{
					m_dProgress += m_dDelta;
					int ind = Convert.ToInt32(m_dProgress);
					if (ind > m_iProgress.GetIndexInterval().Current)
					{
						Index = ind;
					}
				}
			}
			catch (Exception)
			{
			}
		}
		public void Refresh()
		{
			if (m_iRootManager != null && m_iProgress != null)
			{
				try
				{
					m_iProgress.SetCaption(m_sCaption);
					m_iProgress.SetMessage(m_sMessage);
					m_iProgress.SetDescription(m_sDescription);
					m_iProgress.SetCurrentIndex(m_nIndex);
					m_iProgress.SetCurrentStep(m_nStep);

					ICommandProgress iProgress;
					// A cloneable sink is cloned, so the event receives a separate object.
					if (m_iProgress is ICloneable)
						iProgress = (ICommandProgress) ((ICloneable)m_iProgress).Clone();
					else
						iProgress = m_iProgress;

					m_iRootManager.RaiseExecuting(new CommandExecutingEventArgs(iProgress, m_indFlag));
				}
				catch (Exception)
				{
				}
			}
		}
		/// <summary>
		/// The warning goes straight to the sink with step 66 and leaves m_sMessage untouched. The
		/// sink's message is cleared after the event, but its step stays at 66 until the next
		/// Refresh.
		/// </summary>
		public void SendSingleWarning(string sMessage)
		{
			if (m_iRootManager != null && m_iProgress != null)
			{
				try
				{
					m_iProgress.SetMessage(sMessage);
					m_iProgress.SetCurrentStep(66);
					ICommandProgress iProgress;
					if (m_iProgress is ICloneable)
						iProgress = (ICommandProgress) ((ICloneable)m_iProgress).Clone();
					else
						iProgress = m_iProgress;

					m_iRootManager.RaiseExecuting(new CommandExecutingEventArgs(iProgress, m_indFlag));
					m_iProgress.SetMessage(string.Empty);
				}
				catch (Exception)
				{
				}
			}
		}
		/// <summary>
		/// Sets both fields before a single Refresh, so only one event is raised.
		/// </summary>
		public void Refresh(string sMessage, int nStep)
		{
			m_sMessage = sMessage;
			m_nStep = nStep;

			this.Refresh();
		}

		/// <summary>
		/// Changes only the sink's interval and raises no event.
		/// </summary>
		public void SetIndexInterval(int nBeginIndex, int nEndIndex)
		{
			if (m_iProgress != null)
			{
				m_iProgress.SetIndexInterval(nBeginIndex, nEndIndex);
			}
		}			

		/// <summary>
		/// The clone shares the same root manager and sink. The flag is not copied, so the clone's
		/// flag is Undefined.
		/// </summary>
		public object Clone()
		{
			CNSPLProgress clone = new CNSPLProgress(this.m_iRootManager);
			clone.m_iProgress = this.m_iProgress;
			clone.m_nAll = this.m_nAll;
			clone.m_dProgress = this.m_dProgress;
			clone.m_dDelta = this.m_dDelta;
			clone.m_sCaption = this.m_sCaption;
			clone.m_sDescription = this.m_sDescription;
			clone.m_sMessage = this.m_sMessage;
			clone.m_nIndex = this.m_nIndex; 
			clone.m_nStep = this.m_nStep;
			return clone;
		}
	}
}
