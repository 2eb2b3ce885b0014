/*
 * Declares a global-namespace event delegate taking a source and EventArgs.
 */
using System;

public delegate void TypeAttrChangedEventHandler(object source, EventArgs arg);
