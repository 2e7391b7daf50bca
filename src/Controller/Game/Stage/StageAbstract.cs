/*
 * Base for the stage parts that carry the stage's StageSetting; Stage, the conveyor and its items
 * pass the setting down by assignment after instantiating.
 */
using ZennoVik.Component;
using UnityEngine;

namespace Controller.Game.Stage
{
	public abstract class StageAbstract : ZennoVik.Component.Rect, IBase
	{
		public Model.StageSetting setting;
	}
}
