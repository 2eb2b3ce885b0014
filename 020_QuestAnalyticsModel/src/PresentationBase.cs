/*
 * Declares the handler signature for events concerning a single PresentationSlide.
 */
using Quest.Analytics.Utils;

namespace Quest.Analytics.Model
{
    public delegate void SlideEventHandler(PresentationSlide slide);
}
