using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using Telves.Comms.Core.DataFabric;
using static Telves.Comms.Core.Enums;
using Telves.Comms.Core.Drivers;
using static Telves.Comms.Core.DataFabric.PARAM;

namespace ParameterEditor
{
	public sealed partial class ParameterEditorWindow : Window, IComponentConnector, IStyleConnector
	{
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DebuggerNonUserCode]
		[GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
		void IStyleConnector.Connect(int k, object q)
		{
			switch (k)
			{
				case 90:
					((CheckBox)q).Checked += bgc;
					((CheckBox)q).Unchecked += bgc;
					break;
			}
		}

		private sealed class MenuClickStateMachine : IAsyncStateMachine
		{
			public int State;

			public AsyncVoidMethodBuilder Builder;

			public object Sender;

			public RoutedEventArgs EventArgs;

			public ParameterEditorWindow Owner;

			private TreeNodeStructure TargetNode;

			private int FoundIndex;

			private int SearchIndex;

			private TreeNodeStructure ResultNode;

			private MODEMDATA ObjectData;

			private TYP ItemType;

			private TreeNodeStructure AwaitedNode;

			private TaskAwaiter<TreeNodeStructure> Awaiter;

			void IAsyncStateMachine.MoveNext()
			{
				int num = State;
				try
				{
					TaskAwaiter<TreeNodeStructure> awaiter;
					if (num == 0)
					{
						awaiter = Awaiter;
						Awaiter = default(TaskAwaiter<TreeNodeStructure>);
						num = (State = -1);
						AwaitedNode = awaiter.GetResult();
						ResultNode = AwaitedNode;
						AwaitedNode = null;
						ShowResultNode();
					}
					else
					{
						Owner.bjf();
						if (Sender == (object)Owner.MenuItem16)
						{
							if (Owner.controller.dlw(DeviceHelper.dje_q7AUN2NGWDYB4Y3NAU7JW8GE3K3_ejd + Strings.mv(228643517) + Owner.Tree.SelectedNode.Tag.OwnerTreeNodeStructure.Text + Strings.mv(228625605)) == System.Windows.MessageBoxResult.Yes)
							{
								TargetNode = null;
								FoundIndex = -1;
								if ((EntityFabric)Owner.Tree.SelectedNode.Tag.Parent != (EntityFabric)null)
								{
									TreeNodeStructure treeNodeStructure = Owner.Tree.SelectedNode.Tag.Parent.OwnerTreeNodeStructure;
									TargetNode = treeNodeStructure;
									Owner.bho(Owner.Tree);
									Owner.bhi(Owner.Tree.SelectedNode.Tag.OwnerTreeNodeStructure, false);
									Owner.bji();
									for (SearchIndex = 0; SearchIndex < Owner.Tree.GetNodeCount(true); SearchIndex++)
									{
										if ((EntityFabric)Owner.Tree.GetTreeNodeAbsoluteIndex(SearchIndex).Tag == (EntityFabric)TargetNode.Tag)
										{
											FoundIndex = SearchIndex;
											break;
										}
									}
									Owner.Tree.SelectedNode = Owner.Tree.GetTreeNodeAbsoluteIndex(FoundIndex);
									Owner.bnp(Owner.Tree.SelectedNode.Tag);
								}
								else if (Owner.controller.dbt)
								{
									Owner.bhi(Owner.Tree.SelectedNode.Tag.OwnerTreeNodeStructure, true);
									Owner.Tree.SelectedNode = null;
									Owner.TreeView01.Items.Clear();
									Owner.ListView08.Items.Clear();
									Owner.bhp();
								}
								else
								{
									Owner.controller.dlt(DeviceHelper.idk() + Strings.mv(228643394));
								}
								TargetNode = null;
							}
						}
						else if (Sender != (object)Owner.MenuItem01 && Sender != (object)Owner.MenuItem17 && Sender != (object)Owner.MenuItem33 && Sender != (object)Owner.MenuItem39 && Sender != (object)Owner.MenuItem44 && Sender != (object)Owner.MenuItem71 && Sender != (object)Owner.MenuItem76)
						{
							if (((MenuItem)Sender).Tag != null)
							{
								ResultNode = null;
								if (Sender == (object)Owner.MenuItem22 || Sender == (object)Owner.MenuItem23 || Sender == (object)Owner.MenuItem24 || Sender == (object)Owner.MenuItem25 || Sender == (object)Owner.MenuItem26 || Sender == (object)Owner.MenuItem26 || Sender == (object)Owner.MenuItem27 || Sender == (object)Owner.MenuItem28 || Sender == (object)Owner.MenuItem29 || Sender == (object)Owner.MenuItem30 || Sender == (object)Owner.MenuItem31 || Sender == (object)Owner.MenuItem32 || Sender == (object)Owner.MenuItem86)
								{
									if (Sender == (object)Owner.MenuItem22)
									{
										ResultNode = Owner.bgm((TYP)Convert.ToByte(((MenuItem)Sender).Tag), Owner.Tree.SelectedNode.Tag, PARAM.DejVlastnostiZarizeni(Owner.Tree.SelectedNode.Tag.Typ).BarTlak);
									}
									if (Sender == (object)Owner.MenuItem23)
									{
										ResultNode = Owner.bgm((TYP)Convert.ToByte(((MenuItem)Sender).Tag), Owner.Tree.SelectedNode.Tag, PARAM.DejVlastnostiZarizeni(Owner.Tree.SelectedNode.Tag.Typ).InterniTeplota);
									}
									if (Sender == (object)Owner.MenuItem24)
									{
										ResultNode = Owner.bgm((TYP)Convert.ToByte(((MenuItem)Sender).Tag), Owner.Tree.SelectedNode.Tag, PARAM.DejVlastnostiZarizeni(Owner.Tree.SelectedNode.Tag.Typ).NapetiBaterie);
									}
									if (Sender == (object)Owner.MenuItem25)
									{
										ResultNode = Owner.bgm((TYP)Convert.ToByte(((MenuItem)Sender).Tag), Owner.Tree.SelectedNode.Tag, PARAM.DejVlastnostiZarizeni(Owner.Tree.SelectedNode.Tag.Typ).KapacitaBaterie);
									}
									if (Sender == (object)Owner.MenuItem26)
									{
										ResultNode = Owner.bgm((TYP)Convert.ToByte(((MenuItem)Sender).Tag), Owner.Tree.SelectedNode.Tag, PARAM.DejVlastnostiZarizeni(Owner.Tree.SelectedNode.Tag.Typ).GsmSilaSignalu);
									}
									if (Sender == (object)Owner.MenuItem27)
									{
										ResultNode = Owner.bgm((TYP)Convert.ToByte(((MenuItem)Sender).Tag), Owner.Tree.SelectedNode.Tag, PARAM.DejVlastnostiZarizeni(Owner.Tree.SelectedNode.Tag.Typ).NapetiBaterieModemu);
									}
									if (Sender == (object)Owner.MenuItem28)
									{
										ResultNode = Owner.bgm((TYP)Convert.ToByte(((MenuItem)Sender).Tag), Owner.Tree.SelectedNode.Tag, PARAM.DejVlastnostiZarizeni(Owner.Tree.SelectedNode.Tag.Typ).KapacitaBaterieModemu);
									}
									if (Sender == (object)Owner.MenuItem29)
									{
										ResultNode = Owner.bgm((TYP)Convert.ToByte(((MenuItem)Sender).Tag), Owner.Tree.SelectedNode.Tag, PARAM.DejVlastnostiZarizeni(Owner.Tree.SelectedNode.Tag.Typ).ExterniNapajeni);
									}
									if (Sender == (object)Owner.MenuItem30)
									{
										ResultNode = Owner.bgm((TYP)Convert.ToByte(((MenuItem)Sender).Tag), Owner.Tree.SelectedNode.Tag, PARAM.DejVlastnostiZarizeni(Owner.Tree.SelectedNode.Tag.Typ).NapajeniModemu);
									}
									if (Sender == (object)Owner.MenuItem31)
									{
										ResultNode = Owner.bgm((TYP)Convert.ToByte(((MenuItem)Sender).Tag), Owner.Tree.SelectedNode.Tag, PARAM.DejVlastnostiZarizeni(Owner.Tree.SelectedNode.Tag.Typ).ExterniNapajeniModemu);
									}
									if (Sender == (object)Owner.MenuItem32)
									{
										ResultNode = Owner.bgm((TYP)Convert.ToByte(((MenuItem)Sender).Tag), Owner.Tree.SelectedNode.Tag, PARAM.DejVlastnostiZarizeni(Owner.Tree.SelectedNode.Tag.Typ).OtevreniVika);
									}
									if (Sender == (object)Owner.MenuItem86)
									{
										ObjectData = Owner.FindModemData();
										if ((EntityFabric)(object)ObjectData != (EntityFabric)null)
										{
											ResultNode = ((OBJEKTDATA)ObjectData).OwnerTreeNodeStructure;
										}
										ObjectData = null;
									}
								}
								else
								{
									TYP tYP = (TYP)Convert.ToByte(((MenuItem)Sender).Tag);
									ItemType = tYP;
									if ((uint)((int)ItemType - 37) <= 1u)
									{
										awaiter = Owner.LoadTreeNodeAsync((TYP)Convert.ToByte(((MenuItem)Sender).Tag)).GetAwaiter();
										if (!awaiter.IsCompleted)
										{
											num = (State = 0);
											Awaiter = awaiter;
											MenuClickStateMachine stateMachine = this;
											Builder.AwaitUnsafeOnCompleted(ref awaiter, ref stateMachine);
											return;
										}
										AwaitedNode = awaiter.GetResult();
										ResultNode = AwaitedNode;
										AwaitedNode = null;
									}
									else
									{
										ResultNode = Owner.bgm((TYP)Convert.ToByte(((MenuItem)Sender).Tag), Owner.Tree.SelectedNode.Tag, -1);
									}
								}
								ShowResultNode();
							}
							else
							{
								Owner.controller.dlt(DeviceHelper.idu() + Strings.mv(228643394));
							}
						}
					}
				}
				catch (Exception exception)
				{
					State = -2;
					Builder.SetException(exception);
					return;
				}
				State = -2;
				Builder.SetResult();
			}

			private void ShowResultNode()
			{
				if ((object)ResultNode != null)
				{
					Owner.bnp(ResultNode.Tag);
				}
				else
				{
					Owner.bji();
				}
				ResultNode = null;
			}

			[DebuggerHidden]
			void IAsyncStateMachine.SetStateMachine(IAsyncStateMachine k)
			{
			}
		}

		private sealed class ConfirmDiscardStateMachine : IAsyncStateMachine
		{
			public int State;

			public AsyncTaskMethodBuilder<bool> Builder;

			public ParameterEditorWindow Owner;

			private structReadData ReadData;

			private structReadData LastReadData;

			private TaskAwaiter<structReadData> Awaiter;

			void IAsyncStateMachine.MoveNext()
			{
				bool result = default(bool);
				int num = State;
				try
				{
					TaskAwaiter<structReadData> awaiter;
					if (num != 0)
					{
						if (!(Owner.yh && Owner.controller.dlw(Owner.Title + Strings.mv(228643517) + DeviceHelper.dje_qWHRSYBYJLR9W32VV2ZA9ZHLPNZ_ejd + Strings.mv(228623691)) == System.Windows.MessageBoxResult.Yes))
						{
							Owner.controller.dao.yh = false;
							result = false;
						}
						else
						{
							awaiter = Owner.ReadDataAsync(Owner.Button62).GetAwaiter();
							if (!awaiter.IsCompleted)
							{
								num = (State = 0);
								Awaiter = awaiter;
								ConfirmDiscardStateMachine stateMachine = this;
								Builder.AwaitUnsafeOnCompleted(ref awaiter, ref stateMachine);
								return;
							}
							result = CompleteRead(awaiter);
						}
					}
					else
					{
						awaiter = Awaiter;
						Awaiter = default(TaskAwaiter<structReadData>);
						num = (State = -1);
						result = CompleteRead(awaiter);
					}
				}
				catch (Exception exception)
				{
					State = -2;
					Builder.SetException(exception);
					return;
				}
				State = -2;
				Builder.SetResult(result);
			}

			private bool CompleteRead(TaskAwaiter<structReadData> awaiter)
			{
				LastReadData = awaiter.GetResult();
				ReadData = LastReadData;
				LastReadData = default(structReadData);
				Owner.controller.dao.yh = false;
				return true;
			}

			[DebuggerHidden]
			void IAsyncStateMachine.SetStateMachine(IAsyncStateMachine k)
			{
			}
		}

		private sealed class RefreshStateMachine : IAsyncStateMachine
		{
			public int State;

			public AsyncVoidMethodBuilder Builder;

			public object Sender;

			public RoutedEventArgs EventArgs;

			public ParameterEditorWindow Owner;

			private TreeNodeStructure NewNode;

			private TaskAwaiter<TreeNodeStructure> Awaiter;

			void IAsyncStateMachine.MoveNext()
			{
				int num = default(int);
				int num2 = State;
				try
				{
					TaskAwaiter<TreeNodeStructure> awaiter;
					if (num2 != 0)
					{
						if (Sender == (object)Owner.Button17)
						{
							Owner.ListSensors.SelectedIndex = 0;
						}
						if (Sender == (object)Owner.Button18 && Owner.ListSensors.SelectedIndex > 0)
						{
							ListView obj = Owner.ListSensors;
							num = obj.SelectedIndex;
							obj.SelectedIndex = num - 1;
						}
						if (Sender == (object)Owner.Button19 && Owner.ListSensors.SelectedIndex != Owner.ListSensors.Items.Count - 1)
						{
							ListView obj2 = Owner.ListSensors;
							num = obj2.SelectedIndex;
							obj2.SelectedIndex = num + 1;
						}
						if (Sender == (object)Owner.Button20)
						{
							Owner.ListSensors.SelectedIndex = Owner.ListSensors.Items.Count - 1;
						}
						if (Sender == (object)Owner.Button21 && Owner.ListSensors.SelectedItem != null)
						{
							Owner.xw = Owner.bhm();
							if (Owner.xw)
							{
								Owner.bhi(((OBJEKTDATA)((ListEntry)Owner.ListSensors.SelectedItem).Tag).OwnerTreeNodeStructure, false);
								Owner.selectionState.bos = -1;
								Owner.selectionState.bot = -1;
								Owner.selectionState.bou = -1;
								Owner.selectionState.bov = -1;
								Owner.selectionState.bow = -1;
								Owner.selectionState.box = -1;
								Owner.OnModeToggled(Owner.GasToggle4, null);
							}
						}
						if (Sender == (object)Owner.Button22)
						{
							Owner.ListSensors.SelectedIndex = -1;
							Owner.EntryListView.Visibility = Visibility.Visible;
							Owner.RebuildEntryList();
						}
						if (Sender == (object)Owner.Button30 && Owner.ListLimits.SelectedItem != null && Owner.bhi(((OBJEKTDATA)((ListEntry)Owner.ListLimits.SelectedItem).Tag).OwnerTreeNodeStructure, false))
						{
							Owner.selectionState.boq = -1;
							Owner.OnModeToggled(Owner.GasToggle9, null);
						}
						if (Sender == (object)Owner.Button30 && Owner.ListLimits.Items.Count == 0)
						{
							Owner.DetailScroll.Visibility = Visibility.Collapsed;
							Owner.TextLabel07.Visibility = Visibility.Visible;
							Owner.ListLimits.Visibility = Visibility.Collapsed;
						}
						if (Sender == (object)Owner.Button31)
						{
							Owner.controller.dpa(Owner.Tree);
							NewNode = Owner.controller.dao.bhe(Owner.Tree, TYP.DEJROK_ODECET, 0);
							Owner.controller.dlj(Owner.Tree, NewNode);
							Owner.PopulateTypedItems(Owner.ListLimits);
							Owner.ListLimits.SelectedIndex = Owner.ListLimits.Items.Count - 1;
							Owner.OnModeToggled(Owner.GasToggle9, null);
							NewNode = null;
						}
						if (Sender == (object)Owner.Button15 && Owner.ListPeriods.SelectedItem != null)
						{
							Owner.xw = Owner.bhm();
							if (Owner.xw)
							{
								Owner.bhi(((OBJEKTDATA)((ListEntry)Owner.ListPeriods.SelectedItem).Tag).Parent.OwnerTreeNodeStructure, false);
								Owner.selectionState.bol = -1;
								Owner.OnModeToggled(Owner.GasToggle3, null);
							}
						}
						if (Sender == (object)Owner.Button16)
						{
							awaiter = Owner.LoadTreeNodeAsync(null).GetAwaiter();
							if (!awaiter.IsCompleted)
							{
								num2 = (State = 0);
								Awaiter = awaiter;
								RefreshStateMachine stateMachine = this;
								Builder.AwaitUnsafeOnCompleted(ref awaiter, ref stateMachine);
								return;
							}
							awaiter.GetResult();
							Owner.OnModeToggled(Owner.GasToggle3, null);
						}
					}
					else
					{
						awaiter = Awaiter;
						Awaiter = default(TaskAwaiter<TreeNodeStructure>);
						num2 = (State = -1);
						awaiter.GetResult();
						Owner.OnModeToggled(Owner.GasToggle3, null);
					}
				}
				catch (Exception exception)
				{
					State = -2;
					Builder.SetException(exception);
					return;
				}
				State = -2;
				Builder.SetResult();
			}

			[DebuggerHidden]
			void IAsyncStateMachine.SetStateMachine(IAsyncStateMachine k)
			{
			}
		}
	}
}
