/*
 * Edits the outgoing mail server settings that live on the WorkflowSetting.Instance singleton. The
 * constructor reads them in, and SaveServerSettingCommand writes them back and closes the dialog.
 * The three-way security enum is shown as two checkboxes, and the password comes from a
 * PasswordBox passed as the command parameter.
 */
using Quest.Toad.WPFCommon;
using Quest.Toad.Util;
using Quest.WorkflowEngine;
using Quest.WorkflowInterface;
using System;
using System.Windows.Controls;
using System.Windows.Input;

namespace Quest.WorkflowUI.ViewModels
{
	public class ServerSettingViewModel : BaseDialogViewModel
	{
		private bool useAutodetect = true;

		private string server;

		private string username;

		private int port;

		private bool useSSL;

		private bool useSecure;

		private ICommand createNewShareItemCommand;

		/// <summary>
		/// The command is cached in createNewShareItemCommand on first read, and its parameter is
		/// forwarded to SaveServerSetting.
		/// </summary>
		public ICommand SaveServerSettingCommand
		{
			get
			{
				if (this.createNewShareItemCommand == null)
				{
					this.createNewShareItemCommand = new VMCommand(delegate(object p)
					{
						this.SaveServerSetting(p);
					});
				}
				return this.createNewShareItemCommand;
			}
		}

		public string Server
		{
			get
			{
				return this.server;
			}
			set
			{
				this.server = value;
				base.NotifyPropertyChanged("Server");
			}
		}

		/// <summary>
		/// The port is stored as an int but exposed as text. Input that Convert.ToInt32 rejects
		/// falls back to 25: "587" gives 587, "abc" gives 25, and null gives 0.
		/// </summary>
		public string Port
		{
			get
			{
				return this.port.ToString();
			}
			set
			{
				try
				{
					this.port = Convert.ToInt32(value);
				}
				catch
				{
					this.port = 25;
				}
				base.NotifyPropertyChanged("Port");
			}
		}

		public string UserName
		{
			get
			{
				return this.username;
			}
			set
			{
				this.username = value;
				base.NotifyPropertyChanged("UserName");
			}
		}

		public bool UseSecure
		{
			get
			{
				return this.useSecure;
			}
			set
			{
				this.useSecure = value;
				base.NotifyPropertyChanged("UseSecure");
			}
		}

		public bool UseSSL
		{
			get
			{
				return this.useSSL;
			}
			set
			{
				this.useSSL = value;
				base.NotifyPropertyChanged("UseSSL");
			}
		}

		/// <summary>
		/// No separate field exists; this is the inverse of UseSSL, so setting UseTSL=true stores
		/// UseSSL=false.
		/// </summary>
		public bool UseTSL
		{
			get
			{
				return !this.UseSSL;
			}
			set
			{
				this.UseSSL = !value;
				base.NotifyPropertyChanged("UseSSL");
			}
		}

		public bool UseAutodetect
		{
			get
			{
				return this.useAutodetect;
			}
			set
			{
				this.useAutodetect = value;
				base.NotifyPropertyChanged("UseAutodetect");
			}
		}

		public ServerSettingViewModel(Action viewCloseAction) : base(viewCloseAction)
		{
			this.UseAutodetect = WorkflowSetting.Instance.EmailUseAutodetect;
			this.Server = WorkflowSetting.Instance.EmailServer;
			this.port = WorkflowSetting.Instance.EmailPort;
			this.UserName = WorkflowSetting.Instance.EmailUserName;
			// The enum maps to the checkboxes as follows: None gives UseSecure false and UseSSL
			// false, SSL gives both true, and StartTLS gives UseSecure true and UseSSL false.
			this.UseSecure = (WorkflowSetting.Instance.EmailSecurity != ServerSecureEnum.None);
			this.UseSSL = (WorkflowSetting.Instance.EmailSecurity == ServerSecureEnum.SSL);
		}

		private void SaveServerSetting(object parameter)
		{
			WorkflowSetting.Instance.EmailUseAutodetect = this.UseAutodetect;
			WorkflowSetting.Instance.EmailServer = this.Server;
			WorkflowSetting.Instance.EmailPort = this.port;
			WorkflowSetting.Instance.EmailUserName = this.UserName;
			// This reverses the constructor's mapping. UseSSL is ignored while UseSecure is false,
			// so the result is None whatever UseSSL holds.
			WorkflowSetting.Instance.EmailSecurity = (this.UseSecure ? (this.UseSSL ? ServerSecureEnum.SSL : ServerSecureEnum.StartTLS) : ServerSecureEnum.None);
			if (parameter != null)
			{
				PasswordBox passwordBox = parameter as PasswordBox;
				// A blank or whitespace-only box leaves the stored password unchanged, so other
				// settings can be saved without retyping it.
				if (!string.IsNullOrWhiteSpace(passwordBox.Password))
				{
					WorkflowSetting.Instance.EmailPassword = Global.EncryptOrDecrypt(passwordBox.Password, Global.GetDecryptKey());
				}
			}
			this.Close();
		}

		private void Close()
		{
			this.CloseCommand.Execute(null);
			this.OnDispose();
		}
	}
}
