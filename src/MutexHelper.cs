/*
 * Returns a named mutex shared across processes. It opens the mutex if it exists, or else creates
 * it with a rule granting the Everyone group full control, so processes under other accounts can
 * open it.
 */
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;

namespace Welbetor.IA.iPCS.Platform.View.Graphic.Common
{
	public sealed class MutexHelper
	{
		public static Mutex GetSafeMutex(bool initiallyOwned, string mutexName)
		{
			try
			{
			    return Mutex.OpenExisting(mutexName);
			}
			catch (WaitHandleCannotBeOpenedException)
			{
			    bool ignored;
			    // initiallyOwned applies only when this call creates the mutex; an opened mutex is
			    // not owned, and createdNew is discarded, so callers cannot tell which branch ran.
			    return new Mutex(initiallyOwned, mutexName, out ignored, GetAccessControlForEveryone());
			}
		}

	    private static MutexSecurity GetAccessControlForEveryone()
	    {
	        MutexSecurity mutexSecurity = new MutexSecurity();
	        SecurityIdentifier everyone = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
	        MutexAccessRule accessRule = new MutexAccessRule(everyone, MutexRights.FullControl, AccessControlType.Allow);
	        mutexSecurity.AddAccessRule(accessRule);
	        return mutexSecurity;
	    }
    }
}
