/*
 * Step-based progress contract: Initialize takes a step count and caption, BeginStep and EndStep
 * bracket each step, and ExecuteWithProgressDelegate hands running work an adapter plus opaque
 * data.
 */
using System.Drawing;

namespace DorleRia.General.UI.Interfaces
{
    public interface IProgressAdapter
    {
        bool Canceled { get; set; }
        bool AbortOnCancel{ get; set; }
        bool IsDetermined { get; set; }

        void Initialize( int stepCount, string caption );
        void ExecuteProgress( ExecuteWithProgressDelegate executor, object data );
        void BeginStep( string StepDescription, Image Image );
        void EndStep( bool Status );
    }

    public delegate void ExecuteWithProgressDelegate( IProgressAdapter adapter, object data );
}
