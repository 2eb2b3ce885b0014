using System;
using System.Threading;

namespace DorleRia.General.UI.Interfaces
{
    /// <summary>
    /// Progress sink for a long operation. Call Begin first, then any mix of SetRange, SetText,
    /// StepTo, Increment and Determine, and End last. Work that honours cancellation polls
    /// IsAborting between units. Begin() without a range leaves the bar uninitialised, so SetRange
    /// must run before StepTo positions mean anything. For example, after SetRange(0, 200),
    /// StepTo(100) shows half done.
    /// </summary>
    public interface IProgressCallback
    {
        
        /// <summary>
        /// Called when the operation has finished
        /// </summary>
        AsyncCallback CallBack
        {
            // An AsyncCallback, so it is invoked with the IAsyncResult of the finished operation.
            get; set;
        }
        
        /// <summary>
        /// Finish event
        /// </summary>
        AutoResetEvent FinishEvent
        {
            // An AutoResetEvent resets itself after releasing a single waiter. Each Set therefore
            // wakes only one waiting thread.
            get;
            set;
        }

        /// <summary>
        /// Begins progress operation.
        /// </summary>
        /// <param name="minimum">The minimum position to be attended in progress</param>
        /// <param name="maximum">The maximum position to be attended in progress.</param>
        void Begin( int minimum, int maximum );

        /// <summary>
        /// Begins progress operation without initializing progress bar
        /// </summary>
        void Begin();

        /// <summary>
        /// Sets minimum and maximum progress positions.
        /// </summary>
        /// <param name="minimum">The minimum position to be attended in progress</param>
        /// <param name="maximum">The maximum position to be attended in progress.</param>
        void SetRange( int minimum, int maximum );

        /// <summary>
        /// Sets current progress (form title)
        /// </summary>
        /// <param name="text">The text to be displayed.</param>
        void SetText( string text );
        
        /// <summary>
        /// Moves progressbar to the defined position.
        /// </summary>
        /// <param name="val">The position to be attended.</param>
        void StepTo( int val );
        
        /// <summary>
        /// Increments progressbar.
        /// </summary>
        /// <param name="val">The incremental value.</param>
        void Increment( int val );
        
        /// <summary>
        /// Indicates that the information to the progress bar is determined.
        /// </summary>
        /// <param name="val"><b>true</b> - the operation progress is determined, <b>false</b> otherwise.</param>
        void Determine( bool val );
        
        /// <summary>
        /// Determines if the cancelation is raised.
        /// </summary>
        bool IsAborting { get; }
        
        /// <summary>
        /// Ends progress operation.
        /// </summary>
        void End();
    }
}
