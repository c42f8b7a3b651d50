/*
 * Static helpers that set Unity's screen orientation and choose which rotations autorotation may
 * enter. Auto reads the current orientation with IsInPortrait and IsInLandscape, then calls
 * Portrait or Landscape, and falls back to Landscape for anything else. Each setter first forces a
 * fixed orientation when the screen is not already in the wanted family. It then sets the four
 * autorotate flags and switches to AutoRotation, so the device may turn only within those flags.
 * On iPhone it also sets iPhoneSettings to the matching family.
 */
using System;
using UnityEngine;

/// <summary>
/// 屏幕方向控制.
/// </summary>
public class ScreenOrientationController
{
	/// <summary>
	/// 自动化屏幕进行横竖屏处理
	/// </summary>
	public static void Auto()
	{
		// Unknown and AutoRotation count as neither portrait nor landscape, so both reach the
		// final branch and end up in Landscape.
		if(ScreenOrientationController.IsInPortrait())
		{
			// 如果当前是竖屏，则按竖屏匹配，竖屏模式
			ScreenOrientationController.Portrait();
		}
		else if(ScreenOrientationController.IsInLandscape())
		{
			// 如果当前是横屏，则按横屏匹配，横屏模式
			ScreenOrientationController.Landscape();
		}
		else
		{
			// 如果当前是未知，则按横屏匹配，横屏模式
			ScreenOrientationController.Landscape();
		}
	}

	/// <summary>
	/// 竖屏匹配，并且只允许竖屏
	/// </summary>
	public static void PortraitAndOnlyPortrait()
	{
		// 如果当前是横屏，则转成竖屏
		if(!ScreenOrientationController.IsInPortrait())
		{
			// Setting a fixed portrait first turns the screen before AutoRotation takes over, so
			// rotation starts from a portrait state.
			Screen.orientation = ScreenOrientation.Portrait;
		}

		// 屏蔽横屏，固定竖屏
		Screen.autorotateToLandscapeLeft = false;
		Screen.autorotateToLandscapeRight = false;
		Screen.autorotateToPortrait = true;
		Screen.autorotateToPortraitUpsideDown = true;

		// 固定竖屏
		Screen.orientation = ScreenOrientation.AutoRotation;

		// IPHONE专用
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			// On iPhone, iPhoneSettings is set as well, to the same family this method chose.
			iPhoneSettings.screenOrientation = iPhoneScreenOrientation.Portrait;
		}
	}

	/// <summary>
	/// 竖屏匹配，允许横竖屏
	/// </summary>
	public static void Portrait()
	{
		// 如果当前是横屏，则转成竖屏
		if(!ScreenOrientationController.IsInPortrait())
		{
			// This differs from PortraitAndOnlyPortrait only in leaving all four autorotate flags
			// on, so the user can still turn the device to landscape afterwards.
			Screen.orientation = ScreenOrientation.Portrait;
		}

		// 同时允许横屏和竖屏
		Screen.autorotateToLandscapeLeft = true;
		Screen.autorotateToLandscapeRight = true;
		Screen.autorotateToPortrait = true;
		Screen.autorotateToPortraitUpsideDown = true;

		// 允许横屏和竖屏
		Screen.orientation = ScreenOrientation.AutoRotation;

		// IPHONE专用
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			iPhoneSettings.screenOrientation = iPhoneScreenOrientation.Portrait;
		}
	}

	/// <summary>
	/// 横屏匹配，允许横竖屏
	/// </summary>
	public static void Landscape()
	{
		// 如果当前是竖屏，则转成横屏
		if(!ScreenOrientationController.IsInLandscape())
		{
			// LandscapeLeft is the forced starting side when the screen is in portrait, unknown or
			// AutoRotation.
			Screen.orientation = ScreenOrientation.LandscapeLeft;
		}

		// 同时允许横屏和竖屏
		Screen.autorotateToLandscapeLeft = true;
		Screen.autorotateToLandscapeRight = true;
		Screen.autorotateToPortrait = true;
		Screen.autorotateToPortraitUpsideDown = true;

		// 允许横屏和竖屏
		Screen.orientation = ScreenOrientation.AutoRotation;

		// IPHONE专用
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			iPhoneSettings.screenOrientation = iPhoneScreenOrientation.Landscape;
		}
	}

	/// <summary>
	/// 横屏匹配，并且只运行横屏
	/// </summary>
	public static void LandscapeAndOnlyLandscape()
	{
		// 如果当前是竖屏，则转成横屏
		if(!ScreenOrientationController.IsInLandscape())
		{
			// AutoRotation is assigned both before and after the flags change, and it ends with
			// only the two landscape sides allowed.
			Screen.orientation = ScreenOrientation.LandscapeLeft;
		}

		// 允许横屏和竖屏
		Screen.orientation = ScreenOrientation.AutoRotation;

		// 屏蔽竖屏，固定横屏
		Screen.autorotateToLandscapeLeft = true;
		Screen.autorotateToLandscapeRight = true;
		Screen.autorotateToPortrait = false;
		Screen.autorotateToPortraitUpsideDown = false;

		// 固定横屏
		Screen.orientation = ScreenOrientation.AutoRotation;

		// IPHONE专用
		if (Application.platform == RuntimePlatform.IPhonePlayer)
		{
			iPhoneSettings.screenOrientation = iPhoneScreenOrientation.Landscape;
		}
	}
	
	/// <summary>
	/// 当前屏幕方向是否是未知的
	/// </summary>
	/// <returns><c>true</c> if this instance is unknown; otherwise, <c>false</c>.</returns>
	public static bool IsUnknown()
	{
		// This is true only for ScreenOrientation.Unknown, while AutoRotation returns false here
		// and from both checks below.
		return UnityEngine.Screen.orientation.Equals(ScreenOrientation.Unknown);
	}

	/// <summary>
	/// 当前屏幕方向是竖屏方向
	/// </summary>
	/// <returns><c>true</c> if this instance is in portrait; otherwise, <c>false</c>.</returns>
	public static bool IsInPortrait()
	{
		// Either portrait side counts, so upside-down portrait also makes Auto choose Portrait.
		return UnityEngine.Screen.orientation.Equals(ScreenOrientation.Portrait) ||
			UnityEngine.Screen.orientation.Equals(ScreenOrientation.PortraitUpsideDown);
	}

	/// <summary>
	/// 当前屏幕方向是横屏方向
	/// </summary>
	/// <returns><c>true</c> if this instance is in landscape; otherwise, <c>false</c>.</returns>
	public static bool IsInLandscape()
	{
		// Either landscape side counts, and ScreenOrientation.Landscape is the same value as
		// LandscapeLeft, so it is covered too.
		return UnityEngine.Screen.orientation.Equals(ScreenOrientation.LandscapeLeft) ||
			UnityEngine.Screen.orientation.Equals(ScreenOrientation.LandscapeRight);
	}
}
