/*
 * Album window that only uses the base window setup.
 */
using UnityEngine;
using WebClient;
using WebClient.API;
using WebClient.API.character;
using WebClient.Struct;

public class SpeedrunAlbumWindow : SpeedrunWindowBase
{
	public override void Start()
	{
		base.Start();
	}
}
