/*
 * Lists screen anchor positions and plain or icon styles for notifications.
 */
using UnityEngine;
 
 
public enum GJHNotificationAnchor
{
	TopLeft,
	TopCenter,
	TopRight, 
	
	BottomLeft,
	BottomCenter,
	BottomRight
}
 
 
public enum GJHNotificationType
{
	Simple,
	WithIcon
}
