/*
 * Handlers judge a new password by ref and may set an expiry or leave it null.
 */
using System;

namespace QUAVORIX.Admin.Plugins;

public delegate void ValidatePasswordChangeEvent(int operatorID, string newPassword, ref bool isNewPasswordValid, ref DateTime? newPasswordExpiration);
