/*
 * Helpers that let any IBase reach the scene's Root component and the stage container by looking
 * up their GameObjects on each call. Container() uses the path "Root/Camera/ContainerStage", which
 * depends on the name the stage container gives itself in Prepare.
 */
using UnityEngine;
using Controller.Main;
using Controller.Game;
using Controller.Game.Stage;

public static class IBaseExtensions {
	public static Root Root(this IBase self) {
		return GameObject.Find("Root").GetComponent<Root>();
	}

	public static Container Container(this IBase self) {
		return GameObject.Find("Root/Camera/ContainerStage").GetComponent<Container>();
	}
}
