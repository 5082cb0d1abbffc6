using System;
using System.Threading.Tasks;

using Brimerel.MIP.Platform.Domain;
using Brimerel.MIP.UI.App.WpfUI.Common;
using Brimerel.MIP.UI.App.WpfUI.Common.Commands;
using Brimerel.MIP.UI.App.WpfUI.Common.Login;
using Brimerel.MIP.UI.App.WpfUI.Resources;

namespace Brimerel.MIP.UI.App.WpfUI.ViewModels
{
	/// <summary>
	/// This Class represents the View Model that handles the log in process and the login UI interaction.
	/// </summary>
	public class LoginViewModel : ViewModelBase
	{
		/// <summary>
		/// Performs the actual sign-in; this view model only updates the UI state around it.
		/// </summary>
		private readonly AuthenticationManager _authenticationManager;

		/// <summary>
		/// Initializes a new instance of the <see cref="LoginViewModel"/> class.
		/// </summary>
		/// <param name="authenticationManager">The authentication manager. Parameter must not be null.</param>
		/// <param name="winLogin">The windows log in object. Parameter must not be null.</param>
		public LoginViewModel(AuthenticationManager authenticationManager, WindowsLogin winLogin)
			: base(Guid.Empty)
		{
			_authenticationManager = authenticationManager;
			WindowsLogin = winLogin;

			// The command awaits the login inside an async lambda, so the returned user is
			// discarded here. Nothing awaits the lambda, so a failing login, such as an
			// unreachable back end, is shown as a refused login instead of escaping.
			LoginCommand = new RelayCommand(async _ =>
			{
				try
				{
					await DoLoginWithCurrentUser();
				}
				catch (Exception)
				{
					Message = string.Format(App_WpfUI.LoginLoginFailed, _authenticationManager.WindowsLoginName);
					FormEnabled = true;
				}
			});

			// The form starts enabled; a failed login sets it to enabled again.
			FormEnabled = true;
		}

		/// <summary>
		/// Event to request closing the view.
		/// </summary>
		public event EventHandler RequestClose;

		/// <summary>
		/// Gets the windows log in.
		/// </summary>
		public WindowsLogin WindowsLogin { get; private set; }

		/// <summary>
		/// Gets or sets the user SID.
		/// </summary>
		public string UserSid
		{
			get
			{
				return Get<string>();
			}

			set
			{
				Set(value);
			}
		}

		/// <summary>
		/// Gets or sets a value indicating if the form is enabled.
		/// </summary>
		public bool FormEnabled
		{
			get
			{
				return Get<bool>();
			}

			set
			{
				Set(value);
			}
		}

		/// <summary>
		/// Gets or sets the message.
		/// </summary>
		public string Message
		{
			get
			{
				return Get<string>();
			}

			set
			{
				Set(value);
			}
		}

		/// <summary>
		/// Gets or sets the password.
		/// </summary>
		public string Password
		{
			get
			{
				return Get<string>();
			}

			set
			{
				Set(value);
			}
		}

		/// <summary>
		/// Gets the command to log in to the system.
		/// </summary>
		public RelayCommand LoginCommand { get; private set; }

		/// <summary>
		/// Closes the window.
		/// </summary>
		public override void Close()
		{
			// Copies the handler first, so a subscriber removed between the check and the call
			// cannot cause a null call.
			var handler = RequestClose;
			if (handler != null)
			{
				// Passes null event args; handlers must not rely on them.
				handler(this, null);
			}
		}

		/// <summary>
		/// Logs in as the current Windows user.
		/// </summary>
		/// <returns>Returns a new instance of <see cref="User"/> if the current user exists as user with role,
		/// otherwise null will be returned.</returns>
		public async Task<User> DoLoginWithCurrentUser()
		{
			// Signs in as the account reported by the authentication manager; no password is used
			// on this path.
			var userDomainName = _authenticationManager.WindowsLoginName;
			var sid = WindowsLogin.GetSid(userDomainName);

			var userLoginInfo = new UserLoginInfo
			{
				UserSid = sid,
				UserDomainName = userDomainName
			};

			// The current-user path always passes false for the DDE flag.
			return await Login(userLoginInfo, false);
		}

		/// <summary>
		/// Logs in as a specific user.
		/// </summary>
		/// <param name="userInfo">The user log in info.</param>
		/// <param name="isDdeVersion">if set to <c>true</c> this is the DDE version of the backend .</param>
		/// <returns>Returns a new instance of <see cref="User"/> if the specified user exists as user with role, otherwise
		/// null will be returned.</returns>
		public async Task<User> DoLogin(UserLoginInfo userInfo, bool isDdeVersion)
		{
			// Returns null if the user is not found with a role, as Login does.
			return await Login(userInfo, isDdeVersion);
		}

		/// <summary>
		/// Login with the specified user info.
		/// </summary>
		/// <param name="loginInfo">The login information.</param>
		/// <param name="isDdeVersion">if set to <c>true</c> this is the DDE version of the backend .</param>
		/// <returns>Returns a new instance of <see cref="User"/> if the specified user exists as user with role,
		/// otherwise null will be returned.</returns>
		private async Task<User> Login(UserLoginInfo loginInfo, bool isDdeVersion)
		{
			// Awaiting here keeps the Message and FormEnabled updates below on the caller's
			// context after the login finishes.
			var user = await _authenticationManager.DoLogin(loginInfo, isDdeVersion);
			if (user != null)
			{
				Message = string.Format(App_WpfUI.LoginLoginOk, user.DisplayName);
				// Success closes the view through RequestClose; with no subscriber nothing
				// happens.
				Close();
			}
			else
			{
				Message = string.Format(App_WpfUI.LoginLoginFailed, loginInfo.UserDomainName);
				// The form is enabled again only on failure, so the user can retry.
				FormEnabled = true;
			}

			return user;
		}
	}
}
