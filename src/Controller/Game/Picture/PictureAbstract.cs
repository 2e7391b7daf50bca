/*
 * Empty abstract class that implements IBase and declares no members.
 */
using ZennoVik;
using ZennoVik.Component;

using UnityEngine;
using Controller.Main;
using Model;


namespace Controller.Game.Picture
{
	public abstract class PictureAbstract : IBase
	{
	}
}
