using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using System.Security;

namespace QUAVORIX.TaskScheduler;

/// <summary>
/// One task of the Windows Task Scheduler: what it runs, under which account and when. Changes
/// are written by Save.
/// </summary>
public class Task : IDisposable
{
	private ITask task;

	internal Task(ITask task)
	{
		this.task = task;
		Triggers = new TriggerList(task);
	}

	public TriggerList Triggers { get; private set; }

	public TaskFlags Flags
	{
		get { uint flags; task.GetFlags(out flags); return (TaskFlags)flags; }
		set { task.SetFlags((uint)value); }
	}

	public string ApplicationName
	{
		get { string name; task.GetApplicationName(out name); return name; }
		set { task.SetApplicationName(value); }
	}

	public string Comment
	{
		get { string comment; task.GetComment(out comment); return comment; }
		set { task.SetComment(value); }
	}

	/// <summary>Account the task runs under; a null password with RunOnlyIfLoggedOn.</summary>
	public void SetAccountInformation(string accountName, string password)
	{
		IntPtr pwd = password == null ? IntPtr.Zero : Marshal.StringToCoTaskMemUni(password);
		try { task.SetAccountInformation(accountName, pwd); }
		finally { if (pwd != IntPtr.Zero) Marshal.ZeroFreeCoTaskMemUnicode(pwd); }
	}

	public void SetAccountInformation(string accountName, SecureString password)
	{
		IntPtr pwd = password == null ? IntPtr.Zero : Marshal.SecureStringToCoTaskMemUnicode(password);
		try { task.SetAccountInformation(accountName, pwd); }
		finally { if (pwd != IntPtr.Zero) Marshal.ZeroFreeCoTaskMemUnicode(pwd); }
	}

	public void Save()
	{
		((IPersistFile)task).Save(null, true);
	}

	public void Close()
	{
		if (task != null)
			Marshal.ReleaseComObject(task);
		task = null;
	}

	public void Dispose()
	{
		Close();
	}
}
