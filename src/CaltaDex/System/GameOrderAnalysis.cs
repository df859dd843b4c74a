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
			string empty = string.Empty;
			string empty2 = string.Empty;
			string text = nowLine.Replace("\\BATTLE(", string.Empty);
			text = text.Replace(")", string.Empty);
			this.IsWin = false;
			this.IsLose = false;
			string[] array = text.Split(new char[]
			{
				","[0]
			});
			if (MapListManager.Instance.GetBattleJudgeResult())
			{
				this.IsWin = true;
			}
			else
			{
				this.IsLose = true;
			}
			empty = array[0].Replace("\"", string.Empty);
			empty2 = array[1].Replace("\"", string.Empty);
			if (this.IsWin)
			{
				string separator = "/";
				string text2 = empty.Replace(":", string.Empty);
				string[] array2 = SingletonMonoBehaviour<GlobalManager>.Instance.GetAllGlobalLabel()[text2].Split(new char[]
				{
					separator[0]
				});
				string nextLabel = array2[array2.Length - 1];
				GameManager.Instance.AdvSystemCore.ScriptJump(nextLabel, empty);
			}
			else
			{
				string separator = "/";
				string text2 = empty2.Replace(":", string.Empty);
				string[] array2 = SingletonMonoBehaviour<GlobalManager>.Instance.GetAllGlobalLabel()[text2].Split(new char[]
				{
			separator[0]
				});
				string nextLabel = array2[array2.Length - 1];
				GameManager.Instance.AdvSystemCore.ScriptJump(nextLabel, empty2);
			}
			MapListManager.Instance.UpdateD_VariableValue();
		}

		public void SetBattleReturn()
		{
			string winLabel = MapListManager.Instance.s_battleSet.winLabel;
			string loseLabel = MapListManager.Instance.s_battleSet.loseLabel;
			if (this.IsWin)
			{
				if (winLabel == string.Empty)
				{
					this.SetMapAnalysis();
				}
				else if (winLabel != string.Empty)
				{
					string separator = "/";
					string text = winLabel.Replace(":", string.Empty);
					string[] array = SingletonMonoBehaviour<GlobalManager>.Instance.GetAllGlobalLabel()[text].Split(new char[]
					{
						separator[0]
					});
					string nextLabel = array[array.Length - 1];
					GameManager.Instance.AdvSystemCore.ScriptJump(nextLabel, winLabel);
				}
			}
			else if (loseLabel == string.Empty)
			{
				this.SetMapAnalysis();
			}
			else if (loseLabel != string.Empty)
			{
				string separator = "/";
				string text = loseLabel.Replace(":", string.Empty);
				string[] array = SingletonMonoBehaviour<GlobalManager>.Instance.GetAllGlobalLabel()[text].Split(new char[]
				{
			separator[0]
				});
				string nextLabel = array[array.Length - 1];
				GameManager.Instance.AdvSystemCore.ScriptJump(nextLabel, loseLabel);
			}
		}

		public void SetPowerAnalysis(string nowLine)
		{
			string text = nowLine.Replace("\\POWER(", string.Empty);
			text = text.Replace(")", string.Empty);
			string[] array = text.Split(new char[]
			{
				","[0]
			});
			int power = int.Parse(array[0].Replace("\"", string.Empty));
			MapListManager.Instance.s_combatPower.AddCombatPower(power);
		}

		private static GameOrderAnalysis gameOrderAnalysis = null;

		private const string SplitKonma = ",";

		private const string SplitHalfSpace = " ";

		public void SetTurnCountAnalysis(string nowLine)
		{
			string text = nowLine.Replace("\\TURNCOUNT(", string.Empty);
			text = text.Replace(")", string.Empty);
			string[] array = text.Split(new char[]
			{
				","[0]
			});
			int turn = int.Parse(array[0].Replace("\"", string.Empty));
			MapListManager.Instance.s_mapList.AddTurn(turn);
		}
	}
}
