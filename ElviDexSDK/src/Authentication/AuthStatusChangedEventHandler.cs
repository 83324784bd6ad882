using System;

namespace ElviDex.SDK.Authentication
{
    /// <summary>
    /// Handles a change of the sign-in
    /// </summary>
    public delegate void AuthStatusChangedEventHandler(object sender, EventArgs e);
}
