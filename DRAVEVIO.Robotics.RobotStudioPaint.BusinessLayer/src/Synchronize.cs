/*
 * Keeps a paint station's RAPID program and controller in step around a synchronization: it pushes
 * tool and work-object declarations to the controller, renames targets used by PaintL instructions
 * in procedures carrying a "PathInfo" attribute, writes persistent string declarations built from
 * that attribute, saves modules into a controller's HOME\programs folder with a copy in its
 * temporary directory, and strips action instructions from procedures. RenameTargetsBeforeSync
 * turns three-part target names into two-part ones, while RenameTargetsAfterSync and RenameTargets
 * prefix two-part names with the module name. The class keeps no fields; methods read the active
 * station through Station.ActiveStation or Project.ActiveProject. Most methods catch every
 * exception and log it through Helper, so callers see failures only as a false result or a partly
 * changed station.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DRAVEVIO.Robotics.RobotStudioPaint.Common;
using DRAVEVIO.Robotics.RobotStudio;
using DRAVEVIO.Robotics.RobotStudio.Stations;

namespace DRAVEVIO.Robotics.RobotStudioPaint.BusinessLayer
{
	/// <summary>
	/// Synchronize
	/// </summary>
	public class Synchronize
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public Synchronize ()
		{

		}

		/// <summary>
		/// SyncDataDeclaration
		/// </summary>
		/// <param name="task"></param>
		/// <param name="controller"></param>
		/// <returns></returns>
		public bool SyncDataDeclaration (RsTask task, RsIrc5Controller controller)
		{
			// Only tool and work-object declarations are pushed, and the built-in tool0 and wobj0
			// are skipped by a case-sensitive name comparison.
			foreach (RsDataDeclaration rsdd in task.DataDeclarations)
			{
				if ((rsdd is RsToolData ) || (rsdd is RsWorkObject))
				{
					if (!rsdd.Name.Equals("tool0") && !rsdd.Name.Equals("wobj0"))
					{
						try
						{
							// The declaration is flagged for synchronization before the
							// asynchronous push to the controller, addressed as "module/name". The
							// push is waited on so that its error reaches the catch blocks below.
							rsdd.Synchronize = true;
							System.Collections.Generic.List<SyncLogMessage> list = new System.Collections.Generic.List<SyncLogMessage>();
							// The first failing push ends the method, so declarations later in the
							// list are not pushed while those already pushed stay on the
							// controller.
							task.SyncDataAsync(rsdd.ModuleName + "/" + rsdd.Name, SyncDirection.StationToController, list).GetAwaiter().GetResult();
						}
						catch (UnauthorizedAccessException)
						{
							// An UnauthorizedAccessException is reported as a lost connection
							// rather than with its details.
							Helper.OutputLog(LogMessageSeverity.Error, "", "Not Connected to the Controller");
							return false;
						}
						catch (Exception e)
						{
							Helper.OutputLog(LogMessageSeverity.Error, task.Name + ": " + rsdd.ModuleName , e.ToString ());
							return false;
						}
					}
				}
			}
			// True is also returned when the task has no qualifying declarations.
			return true;
		}

		/// <summary>
		/// RenameTargetsBeforeSync
		/// </summary>
		/// <param name="pathProcedure"></param>
		/// <param name="task"></param>
		public void RenameTargetsBeforeSync(RsPathProcedure pathProcedure, RsTask task)
		{
			try
			{
				// Procedures without the "PathInfo" attribute are left untouched.
				if (pathProcedure.Attributes.ContainsAttributeKey("PathInfo"))
				{
					RsPathProcedure procedure = pathProcedure;
					Hashtable hashTable = new Hashtable();
					foreach (RsTarget tg in task.Targets)
					{
						if (procedure.ModuleName == tg.RobTarget.ModuleName)
						{
							// The PaintL target names are gathered again for every target that
							// shares the procedure's module.
							ArrayList names = GetAllTargetNamesFromMoveInstruction(procedure);
							foreach (string name in names)
							{
								// A target qualifies only if a PaintL instruction names it, its
								// name has only letters, digits and underscores, and it contains
								// at least one underscore.
								if ((tg.RobTarget.Name == name
									&& System.Text.RegularExpressions.Regex.Match(tg.RobTarget.Name, @"^[a-zA-Z0-9_]+$").Success) && (tg.RobTarget.Name.Contains("_")))
								{
									string[] sArr = tg.RobTarget.Name.Split('_');
									// Example: "Mod1_T_10" splits into three parts and becomes
									// "T_10"; names with two or four parts are kept as they are.
									if (sArr.Length == 3)
									{
										if (task.IsValidRapidNameInTaskScope(sArr[1] + "_" + sArr[2]))
										{
											tg.RobTarget.Name = sArr[1] + "_" + sArr[2];
											tg.Name = tg.RobTarget.Name;
											// Once renamed, the target no longer matches the old
											// name, so a second PaintL use of that name in the
											// list does not add it again.
											hashTable.Add(name, tg.RobTarget.Name);
										}
									}
								}
							}
						}
					}
					// Second pass: every instruction whose first argument is an old name gets the
					// new name, which keeps the procedure pointing at the renamed targets.
					foreach (DictionaryEntry e in hashTable)
					{
						foreach (object o in procedure.Instructions)
						{
							RsInstructionArgument[] args = (o as RsInstruction).InstructionArguments.ToArray();
							// The old name must still pass the task-scope name check, and
							// instructions without arguments are skipped.
							if ((task.IsValidRapidNameInTaskScope(e.Key.ToString())) && (args.Length != 0) && args[0].Value.ToString() == e.Key.ToString())
							{
								args[0].Value = e.Value.ToString();
							}
						}
					}
				}
			}
			catch (Exception e)
			{
				Helper.ErrorLog(e);
			}
		}

		/// <summary>
		/// CheckForMultipleTargets(Station stn)
		/// </summary>
		/// <param name="stn"></param>
		/// <returns></returns>
		public bool CheckForMultipleTargets(Station stn)
		{
			bool targetChanged = false;
			try
			{
				foreach (RsTarget target in stn.ActiveTask.Targets)
				{
					// A target for which Helper.GetRsInstruction returns more than one instruction
					// is made global and inline.
					ArrayList instructions = Helper.GetRsInstruction(target);
					if (instructions != null)
					{
						if (instructions.Count > 1)
						{
							target.RobTarget.Local = false;
							target.RobTarget.IsInline = true;
							targetChanged = true;
						}
					}
				}
			}
			catch (Exception e)
			{
				Helper.ErrorLog(e);
			}
			// True means at least one target was changed, even if an exception stopped the loop
			// afterwards.
			return targetChanged;
		}

		/// <summary>
		/// CopyPrograms2ProgramsFolder
		/// </summary>
		/// <param name="controller"></param>
		/// <param name="moduleName"></param>
		public void CopyPrograms2ProgramsFolder(PaintController controller, string moduleName)
		{
			try
			{
				// Only controllers that have a virtual controller and whose name matches the given
				// controller's name (case-sensitive) are handled.
				for (int i = 0; i < PaintStation.Instance.Controllers.Count; i++)
				{
					PaintController paintController = (PaintController)PaintStation.Instance.Controllers[i];
					if (paintController.VirtualController != null)
					{
						if (controller.Name.Equals(paintController.Name))
						{
							// Without a HOME\programs folder under the base directory, only an
							// information message is logged.
							if (Directory.Exists(paintController.BaseDirectory + "\\HOME\\programs\\"))
							{
								// Modules are searched only in the controller's first task.
								DRAVEVIO.Robotics.Controllers.RapidDomain.Task t = paintController.VirtualController.Rapid.GetTask(paintController.Tasks[0].Name);
								foreach (DRAVEVIO.Robotics.Controllers.RapidDomain.Module m in t.GetModules())
								{
									if (!m.IsSystem)
									{
										if (m.Name == moduleName)
										{
											// A module without a .mod file is saved and copied to
											// the temporary directory, overwriting any copy there,
											// provided its name passes the active task's name
											// check.
											if (!File.Exists(paintController.BaseDirectory + "\\HOME\\programs\\" + m.Name + ".mod"))
											{
												if (Station.ActiveStation.ActiveTask.IsValidRapidNameInTaskScope(m.Name))
												{
													m.SaveToFile(paintController.BaseDirectory + "\\HOME\\programs\\");
													File.Copy(paintController.BaseDirectory + "\\HOME\\programs\\" + m.Name + ".mod", Path.Combine(controller.TemporaryDirectory, m.Name + ".mod"), true);
												}
											}
											else
											{
												// An existing file is replaced only when it is not
												// read-only; a read-only file and the temporary copy
												// are then left as they were.
												FileInfo fi = new FileInfo(paintController.BaseDirectory + "\\HOME\\programs\\" + m.Name + ".mod");
												if (!fi.IsReadOnly)
												{
													File.Delete(paintController.BaseDirectory + "\\HOME\\programs\\" + m.Name + ".mod");
													m.SaveToFile(paintController.BaseDirectory + "\\HOME\\programs\\");
													File.Copy(paintController.BaseDirectory + "\\HOME\\programs\\" + m.Name + ".mod", Path.Combine(controller.TemporaryDirectory, m.Name + ".mod"), true);
												}
												else
												{
													Helper.OutputLog(LogMessageSeverity.Error, paintController.Name, "Check if the mod file " + m.Name + " is write protected, in such case change the setting inorder to update");
												}
											}
											// Matches a lower-case "m" followed only by digits,
											// such as "m12"; "M12" and "m12a" do not match. The
											// check runs whether or not the file was saved.
											if (System.Text.RegularExpressions.Regex.IsMatch(m.Name, @"^[m][0-9]+$"))
											{
												paintController.WriteToFile(m.Name);
											}
										}
									}
								}
							}
							else
							{
								Helper.OutputLog(LogMessageSeverity.Information, paintController.Name, "Path does not exist");
							}
						}
					}
				}
			}
			catch (Exception e)
			{
				Helper.ErrorLog(e);
			}
		}

		/// <summary>
		/// CreateMetaDataInformation
		/// </summary>
		/// <param name="stn"></param>
		/// <param name="path"></param>
		public void CreateMetaDataInformation(Station stn, RsPathProcedure path)
		{
			try
			{
				// The attribute holds '@'-separated fields: field 1 is the brush specification and
				// field 2 the workpiece name.
				string metaString = ObjAttributes.ReadString(path, "PathInfo");
				if (metaString == string.Empty)
				{
					return;
				}
				// With fewer than three fields, reading field 2 throws before anything is added,
				// and the error is only logged.
				string[] pathInfo = metaString.Split('@');
				RsGenericDataDeclaration workPiece = new RsGenericDataDeclaration(path.ModuleName + "_WorkPiece", "string");
				if (stn.ActiveTask.IsValidRapidNameInTaskScope(pathInfo[2].ToString()))
				{
					// The value is wrapped in double quotes so that it forms a RAPID string
					// literal.
					workPiece.InitialExpression = "\"" + pathInfo[2].ToString() + "\"";
					workPiece.ModuleName = path.ModuleName;
					workPiece.StorageType = RapidStorageType.Persistent;
					workPiece.Synchronize = true;
					// When the workpiece declaration already exists, every string declaration
					// named as one of the three metadata items is removed, so that all of them are
					// rebuilt from the current attribute.
					if (stn.ActiveTask.FindDataDeclarationFromModuleScope(path.ModuleName + "_WorkPiece", path.ModuleName) != null)
					{
						foreach (RsDataDeclaration o in stn.ActiveTask.FindDataDeclarationsByType("string"))
						{
							if (o.Name == path.ModuleName + "_WorkPiece")
							{
								stn.ActiveTask.DataDeclarations.Remove(o);
							}
							if (o.Name == path.ModuleName + "_BrushSpecification")
							{
								stn.ActiveTask.DataDeclarations.Remove(o);
							}
							if (o.Name == path.ModuleName + "_WorkPiecePos")
							{
								stn.ActiveTask.DataDeclarations.Remove(o);
							}
						}
					}

					// The declaration is added and pushed to the controller only when the module
					// does not already have it; the push is started without waiting, so the method
					// carries on before it finishes.
					if (stn.ActiveTask.FindDataDeclarationFromModuleScope(workPiece.Name, path.ModuleName) == null)
					{
						stn.ActiveTask.DataDeclarations.Add(workPiece);
						stn.ActiveTask.SyncDataAsync(workPiece.ModuleName + "/" + workPiece.Name, SyncDirection.StationToController, new System.Collections.Generic.List<SyncLogMessage>());
					}

					// The first graphic component whose ToString equals the workpiece name
					// supplies the position; the break stops after it.
					foreach (GraphicComponent gc in stn.GraphicComponents)
					{
						if (gc.ToString() == pathInfo[2].ToString())
						{
							// Translations are rounded to 2 decimals and rotations to 6, formatted
							// with the invariant culture so the decimal mark is always '.', e.g.
							// 1234.5678 gives "1234.57".
							string gcPosX = System.Math.Round(gc.Transform.X, 2).ToString(System.Globalization.CultureInfo.InvariantCulture);
							string gcPosY = System.Math.Round(gc.Transform.Y, 2).ToString(System.Globalization.CultureInfo.InvariantCulture);
							string gcPosZ = System.Math.Round(gc.Transform.Z, 2).ToString(System.Globalization.CultureInfo.InvariantCulture);
							string gcPosRX = System.Math.Round(gc.Transform.RX, 6).ToString(System.Globalization.CultureInfo.InvariantCulture);
							string gcPosRY = System.Math.Round(gc.Transform.RY, 6).ToString(System.Globalization.CultureInfo.InvariantCulture);
							string gcPosRZ = System.Math.Round(gc.Transform.RZ, 6).ToString(System.Globalization.CultureInfo.InvariantCulture);

							RsGenericDataDeclaration workPiecePos = new RsGenericDataDeclaration(path.ModuleName + "_WorkPiecePos", "string");
							// The result looks like "[1234.57,0,500],[0,0,1.570796]", stored in
							// quotes as a single string value.
							workPiecePos.InitialExpression = "\"[" + gcPosX + "," + gcPosY + "," + gcPosZ + "],[" + gcPosRX + "," + gcPosRY + "," + gcPosRZ + "]\"";
							workPiecePos.ModuleName = path.ModuleName;
							workPiecePos.StorageType = RapidStorageType.Persistent;
							workPiecePos.Synchronize = true;

							if (stn.ActiveTask.FindDataDeclarationFromModuleScope(workPiecePos.Name, path.ModuleName) == null)
							{
								stn.ActiveTask.DataDeclarations.Add(workPiecePos);
								stn.ActiveTask.SyncDataAsync(workPiecePos.ModuleName + "/" + workPiecePos.Name, SyncDirection.StationToController, new System.Collections.Generic.List<SyncLogMessage>());
							}
							break;
						}
					}
				}

				// The brush declaration is handled whether or not the workpiece name was valid; an
				// existing one is kept unchanged unless the removal above ran.
				RsGenericDataDeclaration brushSpecification = new RsGenericDataDeclaration(path.ModuleName + "_BrushSpecification", "string");
				if (stn.ActiveTask.IsValidRapidNameInTaskScope(pathInfo[1].ToString()))
				{
					brushSpecification.InitialExpression = "\"" + pathInfo[1].ToString() + "\"";
					brushSpecification.ModuleName = path.ModuleName;
					brushSpecification.StorageType = RapidStorageType.Persistent;
					brushSpecification.Synchronize = true;
					if (stn.ActiveTask.FindDataDeclarationFromModuleScope(brushSpecification.Name, brushSpecification.ModuleName) == null)
					{
						stn.ActiveTask.DataDeclarations.Add(brushSpecification);
						stn.ActiveTask.SyncDataAsync(brushSpecification.ModuleName + "/" + brushSpecification.Name, SyncDirection.StationToController, new System.Collections.Generic.List<SyncLogMessage>());
					}
				}
			}
			catch (Exception e)
			{
				Helper.ErrorLog(e);
			}
		}

		/// <summary>
		/// CreateProcAIDinMainProc
		/// </summary>
		/// <param name="task"></param>
		/// <param name="tnTaskNode"></param>
		public void CreateProcAIDinMainProc(PaintTask task, TreeNode tnTaskNode)
		{

		}

		/// <summary>
		/// DeleteProcAIDfromMainProc
		/// </summary>
		/// <param name="task"></param>
		/// <param name="tnTaskNode"></param>
		public void DeleteProcAIDfromMainProc(PaintTask task, TreeNode tnTaskNode)
		{
			try
			{
				// Child nodes are treated as modules and their children as procedures; a procedure
				// is looked up by its node text with its parent's text as module name.
				foreach (TreeNode tn in tnTaskNode.Nodes)
				{
					foreach (TreeNode tnproc in tn.Nodes)
					{
						RsPathProcedure pathProcedure = null;
						pathProcedure = task.Task.FindPathProcedureFromModuleScope(tnproc.Text, tnproc.Parent.Text);
						if (pathProcedure != null)
						{
							// Iterating a ToArray copy allows removing items from Instructions
							// within the loop.
							foreach (RsInstruction pathInstruction in pathProcedure.Instructions.ToArray())
							{
								if (pathInstruction is RsActionInstruction)
								{
									RsActionInstruction ri = pathInstruction as RsActionInstruction;
									pathProcedure.Instructions.Remove(ri);
								}
							}
						}
					}
				}
			}
			catch (Exception e)
			{
				Helper.ErrorLog(e);
			}
		}

		/// <summary>
		/// CreateProcAIDWhileSync2Station
		/// </summary>
		/// <param name="pathProcedure"></param>
		/// <param name="task"></param>
		public void CreateProcAIDWhileSync2Station(string pathProcedure, PaintTask task)
		{
			try
			{
				// The call instruction is built by PaintTask; any failure is only logged.
				task.CreateProcedureCallInstruction(pathProcedure);
			}
			catch (Exception e)
			{
				Helper.ErrorLog(e);
			}
		}

		/// <summary>
		/// DeleteProcAIDWhileSync2Station
		/// </summary>
		/// <param name="pathProcedure"></param>
		public void DeleteProcAIDWhileSync2Station(RsPathProcedure pathProcedure)
		{
			try
			{
				Station stn = Project.ActiveProject as Station;
				// Only action instructions without arguments are removed, and only while the
				// procedure is still found in the active task.
				for (int i = 0; i < pathProcedure.Instructions.Count; i++)
				{
					RsInstruction pathInstruction = pathProcedure.Instructions[i];
					if ((pathInstruction is RsActionInstruction) &&
						stn.ActiveTask.FindPathProcedureFromModuleScope(pathProcedure.Name, pathProcedure.ModuleName) != null &&
						pathInstruction.InstructionArguments.Count == 0)
					{
						if (pathInstruction is RsActionInstruction)
						{
							RsActionInstruction ri = pathInstruction as RsActionInstruction;
							pathProcedure.Instructions.Remove(ri);
						}
						else if (pathInstruction is RsPathCallInstruction)
						{
							RsPathCallInstruction ri = pathInstruction as RsPathCallInstruction;
							pathProcedure.Instructions.Remove(ri);
						}
						// Stepping back makes the element that moved into slot i be checked next:
						// in [A0, A1, X], removing A0 shifts A1 to slot 0, and i returns to 0.
						i--;
					}
				}
			}
			catch (Exception e)
			{
				Helper.ErrorLog(e);
			}
		}

		/// <summary>
		/// GetAllTargetNamesFromProcedure
		/// </summary>
		/// <param name="pathProcedure"></param>
		/// <returns></returns>
		public ArrayList GetAllTargetNamesFromProcedure(RsPathProcedure pathProcedure)
		{
			Station stn = Project.ActiveProject as Station;
			ArrayList arrList = new ArrayList();
			try
			{
				// Collects the first argument of each instruction whose name starts with "PaintL",
				// in procedure order with duplicates kept; an instruction without arguments throws
				// and the partial list is returned.
				foreach (RsInstruction ri in pathProcedure.Instructions)
				{
					if (ri.Name.StartsWith("PaintL"))
					{
						RsInstructionArgument[] ria = ri.InstructionArguments.ToArray();
						arrList.Add(ria[0].Value.ToString());
					}
				}
			}
			catch (Exception e)
			{
				Helper.ErrorLog(e);
			}
			return arrList;
		}

		/// <summary>
		/// UpdateTargetModuleNames
		/// </summary>
		/// <param name="moduleName"></param>
		/// <param name="list"></param>
		public void UpdateTargetModuleNames(string moduleName, ArrayList list)
		{
			Station stn = Project.ActiveProject as Station;
			Hashtable substrCounter = new Hashtable();
			try
			{
				// An empty list changes nothing.
				if (list.Count > 0)
				{
					foreach (RsTarget target in stn.ActiveTask.Targets)
					{
						foreach (string name in list)
						{
							// Every target carrying a listed name becomes inline and moves into
							// the given module.
							if (target.RobTarget.Name == name)
							{
								target.RobTarget.IsInline = true;
								target.RobTarget.ModuleName = moduleName;
							}
						}
					}
				}
			}
			catch (Exception e)
			{
				Helper.ErrorLog(e);
			}
		}

		/// <summary>
		/// GetAllProcedureNodes
		/// </summary>
		/// <param name="ProgramNode"></param>
		/// <returns></returns>
		public ArrayList GetAllProcedureNodes(TreeNode ProgramNode)
		{
			ArrayList arrList = new ArrayList();
			try
			{
				// Only grandchildren of the node are collected; duplicate texts are dropped with a
				// case-sensitive comparison, keeping the order of first appearance.
				foreach (TreeNode tn in ProgramNode.Nodes)
				{
					foreach (TreeNode node in tn.Nodes)
					{
						if (!arrList.Contains(node.Text))
						{
							arrList.Add(node.Text);
						}
					}
				}
			}
			catch (Exception e)
			{
				Helper.ErrorLog(e);
			}
			return arrList;
		}

		/// <summary>
		/// GetProcedureNodes
		/// </summary>
		/// <param name="node"></param>
		/// <returns></returns>
		private ArrayList GetProcedureNodes(TreeNode node)
		{
			ArrayList arrList = new ArrayList();
			try
			{
				// Collects the node's direct children, dropping duplicate texts.
				foreach (TreeNode tn in node.Nodes)
				{
					if (!arrList.Contains(tn.Text))
					{
						arrList.Add(tn.Text);
					}
				}

			}
			catch (Exception e)
			{
				Helper.ErrorLog(e);
			}
			return arrList;
		}

		/// <summary>
		/// RenameTargetsAfterSync
		/// </summary>
		/// <param name="pathProcedure"></param>
		/// <param name="task"></param>
		public void RenameTargetsAfterSync(RsPathProcedure pathProcedure, RsTask task)
		{
			try
			{
				if (pathProcedure.Attributes.ContainsAttributeKey("PathInfo"))
				{
					ArrayList names = new ArrayList();
					RsPathProcedure procedure = pathProcedure;
					names = GetAllTargetNamesFromMoveInstruction(procedure);
					Hashtable hashTable = new Hashtable();
					foreach (RsTarget tg in task.Targets)
					{
						if (tg.RobTarget.ModuleName == pathProcedure.ModuleName)
						{
							foreach (string name in names)
							{
								if ((tg.RobTarget.Name == name
									&& System.Text.RegularExpressions.Regex.Match(tg.RobTarget.Name, @"^[a-zA-Z0-9_]+$").Success) && (tg.RobTarget.Name.Contains("_")))
								{
									string[] sArr = tg.RobTarget.Name.Split('_');
									// Only two-part names are prefixed: in module "Mod1", "T_10"
									// becomes "Mod1_T_10". The new and old names are checked in
									// module scope, not task scope.
									if (sArr.Length == 2)
									{
										if (task.IsValidRapidNameInModuleScope(pathProcedure.ModuleName,pathProcedure.ModuleName + "_" + sArr[0] + "_" + sArr[1]))
										{
											tg.RobTarget.Name = pathProcedure.ModuleName + "_" + sArr[0] + "_" + sArr[1];
											tg.Name = tg.RobTarget.Name;
											hashTable.Add(name, tg.RobTarget.Name);
										}
									}
								}
							}
						}
					}
					foreach (DictionaryEntry e in hashTable)
					{
						foreach (object o in procedure.Instructions)
						{
							RsInstructionArgument[] args = (o as RsInstruction).InstructionArguments.ToArray();
							// The old name is checked in the procedure's module scope before
							// instructions are rewritten.
							if ((task.IsValidRapidNameInModuleScope(procedure.ModuleName,e.Key.ToString())) && (args.Length != 0) && args[0].Value.ToString() == e.Key.ToString())
							{
								args[0].Value = e.Value.ToString();
							}
						}
					}
				}
			}
			catch (Exception e)
			{
				Helper.ErrorLog(e);
			}
		}

		/// <summary>
		/// RenameTargets
		/// </summary>
		/// <param name="pathProcedure"></param>
		/// <param name="task"></param>
		public void RenameTargets(RsPathProcedure pathProcedure, RsTask task)
		{
			try
			{
				ArrayList names = new ArrayList();
				RsPathProcedure procedure = pathProcedure;
				names = GetAllTargetNamesFromMoveInstruction(procedure);
				Hashtable hashTable = new Hashtable();
				// Target names are gathered before the attribute check, but nothing changes
				// without the attribute.
				if (pathProcedure.Attributes.ContainsAttributeKey("PathInfo"))
				{
					foreach (RsTarget target in task.Targets)
					{
						if (target.RobTarget.ModuleName == pathProcedure.ModuleName)
						{
							foreach (string name in names)
							{
								// Unlike the other rename methods, this loops over the instruction
								// names instead of the target names. A target in the module is
								// renamed only after the qualifying name it carries.
								if (name.Contains("_"))
								{
									string[] sArr = name.Split('_');
									if (sArr.Length == 2)
									{
										// Both branches map the old name to the same prefixed
										// name, so instructions are rewritten for any two-part
										// PaintL name as long as the module holds at least one
										// target, even if no target was renamed.
										if (task.IsValidRapidNameInTaskScope(pathProcedure.ModuleName + "_" + sArr[0] + "_" + sArr[1]) && target.RobTarget.Name == name)
										{
											target.RobTarget.Name = pathProcedure.ModuleName + "_" + sArr[0] + "_" + sArr[1];
											target.Name = target.RobTarget.Name;
											// The ContainsKey guard stops a duplicate-key
											// exception when several targets in the module reach
											// the same name.
											if (!hashTable.ContainsKey(name))
											{
												hashTable.Add(name, target.RobTarget.Name);
											}
										}
										else
										{
											string tarName = pathProcedure.ModuleName + "_" + sArr[0] + "_" + sArr[1];
											if (!hashTable.ContainsKey(name))
											{
												hashTable.Add(name, tarName);
											}
										}
									}
								}
							}
						}
					}
					foreach (DictionaryEntry e in hashTable)
					{
						foreach (object o in procedure.Instructions)
						{
							RsInstructionArgument[] args = (o as RsInstruction).InstructionArguments.ToArray();
							// Unlike the other rename methods, the old name is not checked for
							// validity before rewriting.
							if (args.Length != 0 && args[0].Value.ToString() == e.Key.ToString())
							{
								args[0].Value = e.Value.ToString();
							}
						}
					}
				}
			}
			catch (Exception e)
			{
				Helper.ErrorLog(e);
			}
		}

		/// <summary>
		/// GetAllTargetNamesFromMoveInstruction
		/// </summary>
		/// <param name="procedure"></param>
		/// <returns></returns>
		private ArrayList GetAllTargetNamesFromMoveInstruction(RsPathProcedure procedure)
		{
			Station stn = Project.ActiveProject as Station;
			ArrayList arrList = new ArrayList();
			try
			{
				// Used by the rename methods; gathers the first argument of each PaintL
				// instruction in order, duplicates kept.
				foreach (RsInstruction ri in procedure.Instructions)
				{
					if (ri.Name.StartsWith("PaintL"))
					{
						RsInstructionArgument[] ria = ri.InstructionArguments.ToArray();
						arrList.Add(ria[0].Value.ToString());
					}
				}
			}
			catch (Exception e)
			{
				Helper.ErrorLog(e);
			}
			return arrList;
		}

		/// <summary>
		/// GetProgramNode
		/// </summary>
		/// <param name="irc5Controller"></param>
		/// <returns></returns>
		public TreeNode GetProgramNode(RsIrc5Controller irc5Controller)
		{
			// Always returns null, so callers must handle a missing node.
			return null;
		}
	}
}
