/*
 * Carries out script commands such as \BATTLE, \POWER and \TURNCOUNT, and moves the adventure
 * script into the map or battle scene. SetBattleSkip settles a battle without playing it: it takes
 * the judged result from MapListManager, stores it in IsWin/IsLose, and jumps to the matching
 * label. SetBattleReturn later reads IsWin to pick the win or lose label from MapListManager's
 * battle settings. When that label is empty, it falls back to the map scene.
 */
using System;
using UnityEngine;
using ZettaiJoteiToshi;

namespace CaltaDex.System
{
	public class GameOrderAnalysis
	{
		public GameOrderAnalysis()
		{
		}

		/// <summary>
		/// The instance is created on first access and reused afterward, so IsWin set through it is
		/// still there when SetBattleReturn reads it.
		/// </summary>
		public static GameOrderAnalysis Instance
		{
			get
			{
				if (GameOrderAnalysis.gameOrderAnalysis == null)
				{
					GameOrderAnalysis.gameOrderAnalysis = new GameOrderAnalysis();
				}
				return GameOrderAnalysis.gameOrderAnalysis;
			}
		}

		public string jumpScriptFileName { get; set; }

		public string jumpScriptLabelName { get; set; }

		public bool scriptJumpFlag { get; set; }

		public bool IsWin { get; set; }

		public bool IsLose { get; set; }

		public void SetMapAnalysis()
		{
			// Adventure graphics and menus are cleared and D variables refreshed before the new
			// scene is set behind a black fade.
			GameManager.Instance.WrapperManager.GraphicWrapper.Destroy();
			GameManager.Instance.WrapperManager.SelectWrapper.DeleteMenu();
			MapListManager.Instance.UpdateD_VariableValue();
			ZettaiJoteiToshi.MapSceneController sceneController = new ZettaiJoteiToshi.MapSceneController();
            SingletonMonoBehaviour<CaltaDex.AdvSystem.SceneManager>.Instance.SetScene(sceneController, CaltaDex.AdvSystem.SceneManager.FadeType.Black);
			StatusManager.isGameDisplay = true;
		}

		public void SetBattleAnalysis()
		{
			GameManager.Instance.WrapperManager.GraphicWrapper.Destroy();
			GameManager.Instance.WrapperManager.SelectWrapper.DeleteMenu();
			MapListManager.Instance.UpdateD_VariableValue();
			ZettaiJoteiToshi.BattleSceneController sceneController = new ZettaiJoteiToshi.BattleSceneController();
            SingletonMonoBehaviour<CaltaDex.AdvSystem.SceneManager>.Instance.SetScene(sceneController, CaltaDex.AdvSystem.SceneManager.FadeType.Black);
			StatusManager.isGameDisplay = true;
		}

		public void SetBattleSkip(string nowLine)
		{
			string winLabel = string.Empty;
			string loseLabel = string.Empty;
			// The prefix and every closing parenthesis are removed, so \BATTLE("win","lose")
			// becomes "win","lose" and is then split on the comma. At least two arguments are
			// needed, since arguments[1] is indexed.
			string argumentText = nowLine.Replace("\\BATTLE(", string.Empty);
			argumentText = argumentText.Replace(")", string.Empty);
			// Both flags are reset so that only one of them is true after the judgement below.
			this.IsWin = false;
			this.IsLose = false;
			string[] arguments = argumentText.Split(SplitKonma[0]);
			if (MapListManager.Instance.GetBattleJudgeResult())
			{
				this.IsWin = true;
			}
			else
			{
				this.IsLose = true;
			}
			winLabel = arguments[0].Replace("\"", string.Empty);
			loseLabel = arguments[1].Replace("\"", string.Empty);
			if (this.IsWin)
			{
				string separator = "/";
				// The lookup key has its colons stripped, while ScriptJump gets the original
				// label. The table value is a slash path whose last segment is the file name, so
				// "scenario/ch1" gives "ch1".
				string label = winLabel.Replace(":", string.Empty);
				string[] labelPath = SingletonMonoBehaviour<GlobalManager>.Instance.GetAllGlobalLabel()[label].Split(separator[0]);
				string fileName = labelPath[labelPath.Length - 1];
				GameManager.Instance.AdvSystemCore.ScriptJump(fileName, winLabel);
			}
			else
			{
				string separator = "/";
				string label = loseLabel.Replace(":", string.Empty);
				string[] labelPath = SingletonMonoBehaviour<GlobalManager>.Instance.GetAllGlobalLabel()[label].Split(separator[0]);
				string fileName = labelPath[labelPath.Length - 1];
				GameManager.Instance.AdvSystemCore.ScriptJump(fileName, loseLabel);
			}
			MapListManager.Instance.UpdateD_VariableValue();
		}

		public void SetBattleReturn()
		{
			string winLabel = MapListManager.Instance.s_battleSet.winLabel;
			string loseLabel = MapListManager.Instance.s_battleSet.loseLabel;
			if (this.IsWin)
			{
				// An empty label means the battle has no follow-up script, so control returns to
				// the map scene.
				if (winLabel == string.Empty)
				{
					this.SetMapAnalysis();
				}
				else if (winLabel != string.Empty)
				{
					string separator = "/";
					string label = winLabel.Replace(":", string.Empty);
					string[] labelPath = SingletonMonoBehaviour<GlobalManager>.Instance.GetAllGlobalLabel()[label].Split(separator[0]);
					string fileName = labelPath[labelPath.Length - 1];
					GameManager.Instance.AdvSystemCore.ScriptJump(fileName, winLabel);
				}
			}
			else if (loseLabel == string.Empty)
			{
				this.SetMapAnalysis();
			}
			else if (loseLabel != string.Empty)
			{
				string separator = "/";
				string label = loseLabel.Replace(":", string.Empty);
				string[] labelPath = SingletonMonoBehaviour<GlobalManager>.Instance.GetAllGlobalLabel()[label].Split(separator[0]);
				string fileName = labelPath[labelPath.Length - 1];
				GameManager.Instance.AdvSystemCore.ScriptJump(fileName, loseLabel);
			}
		}

		/// <summary>
		/// Adds the first argument of \POWER(n) to combat power, after removing any quotes, so
		/// \POWER("5") adds 5. int.Parse throws a FormatException on non-numeric text.
		/// </summary>
		public void SetPowerAnalysis(string nowLine)
		{
			string argumentText = nowLine.Replace("\\POWER(", string.Empty);
			argumentText = argumentText.Replace(")", string.Empty);
			string[] arguments = argumentText.Split(SplitKonma[0]);
			int power = int.Parse(arguments[0].Replace("\"", string.Empty));
			MapListManager.Instance.s_combatPower.AddCombatPower(power);
		}

		private static GameOrderAnalysis gameOrderAnalysis = null;

		private const string SplitKonma = ",";

		private const string SplitHalfSpace = " ";

		/// <summary>
		/// Uses the same parsing as SetPowerAnalysis, but adds the number to the map's turn count.
		/// </summary>
		public void SetTurnCountAnalysis(string nowLine)
		{
			string argumentText = nowLine.Replace("\\TURNCOUNT(", string.Empty);
			argumentText = argumentText.Replace(")", string.Empty);
			string[] arguments = argumentText.Split(SplitKonma[0]);
			int turn = int.Parse(arguments[0].Replace("\"", string.Empty));
			MapListManager.Instance.s_mapList.AddTurn(turn);
		}
	}
}
