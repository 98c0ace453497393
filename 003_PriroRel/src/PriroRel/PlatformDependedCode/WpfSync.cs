/*
 * Runs work on the Xamarin.Forms main thread. The constructing thread's ID is recorded as the main
 * thread, so the instance has to be created on the UI thread for the synchronous path to recognise
 * it.
 */
using System;
using System.Threading;
using CPC.PlatformDepended;

namespace PriroRel.PlatformDependedCode
{
    class WpfSync: ISync
    {
        private int _MainThreadID;

        public WpfSync()
        {
            _MainThreadID = Environment.CurrentManagedThreadId;
        }

        public void UIRunAsync(Action action)
        {
            Xamarin.Forms.Device.BeginInvokeOnMainThread(action);
        }
       
        public void UIRunSyncAndWait(Action action)
        {
            int currentThread = Environment.CurrentManagedThreadId;
            // On the main thread the action runs inline, since posting it there and waiting would
            // block that thread on itself. Other threads block on the event until the posted
            // action has run.
            if (currentThread == _MainThreadID)
            {
                action();
            }
            else
            {
                using (ManualResetEvent ev = new ManualResetEvent(false))
                {
                    Xamarin.Forms.Device.BeginInvokeOnMainThread(() => {
                        action.Invoke(); ev.Set();
                    });
                    ev.WaitOne();
                }
            }
        }

        
    }
    

}
