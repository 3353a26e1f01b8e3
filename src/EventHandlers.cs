/*
 * Delegate types for events: no arguments, a job, a button, a button with a float, or a float
 * alone.
 */
using System;
using UnityEngine;

public delegate void EventHandler ();

public delegate void EventHandlerJob (Job j);
public delegate void EventHandlerMGUIButton (MGUIButton mgb);
public delegate void EventHandlerMGUIButtonFloat (MGUIButton mgb, Single f);
public delegate void	EventHandlerFloat(float f);
