/*
 * Maps grid cells to screen rectangles for OnGUI buttons, splitting the screen into 7 columns and
 * 10 rows so cells scale with resolution.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Object = System.Object;

namespace ViewMode
{
	public class GuiWindow
	{
		public Rect GUI_BUTTON_RECT(float map_count, float x_count = 0)
		{
			float buttonWidth = Screen.width / 7f;
			float buttomHeight = Screen.height /10f;
			return new Rect(buttonWidth * x_count, buttomHeight * map_count, buttonWidth, buttomHeight);
		}

		public Rect GUI_BUTTON_RIGHT_RECT(float map_count, float x_count = 0)
		{
			float buttonWidth = Screen.width / 7f;
			float buttomHeight = Screen.height /10f;
			// Columns count from the right edge; x_count 0 is the rightmost.
			return new Rect(Screen.width - buttonWidth * (1 + x_count), buttomHeight * map_count, buttonWidth, buttomHeight);
		}
	}
}
