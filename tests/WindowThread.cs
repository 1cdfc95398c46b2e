using System.Threading;
using System.Windows.Forms;
using Xunit.Abstractions;
using Xunit.Sdk;

[assembly: Xunit.TestFramework( "Tests.WindowThread", "Tests" )]

namespace Tests {
   /// <summary>
   /// Mono's X11 driver posts Application.Exit's quit to the thread that first opened a window in
   /// the process, where it ends that thread's next modal dialog at once. The tests open windows on
   /// several threads, so the first window is opened on a thread of its own before any test runs.
   /// </summary>
   public class WindowThread : XunitTestFramework {
      public WindowThread( IMessageSink sink ) : base( sink ) {
         Thread thread = new Thread( () => {
            using( Form form = new Form() ) {
               form.CreateControl();
            }
         } );
         thread.Start();
         thread.Join();
      }
   }
}
