using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using update.Configuration.Data;
using update.Configuration.Entities;
using update.Configuration.Dao;
using update.Configuration.Designer.Security;
using update.Web.Base.Contracts.Channels;
using update.Configuration.Contracts;
using FieldControl = update.Configuration.Entities.FieldControl;
using FieldAttribute = update.Configuration.Entities.FieldAttribute;
using FieldAttributeType = update.Configuration.Entities.FieldAttributeType;
using FieldControlAttribute = update.Configuration.Entities.FieldControlAttribute;
using TextGroup = update.Configuration.Entities.TextGroup;
using FieldGroup = update.Configuration.Entities.FieldGroup;

namespace update.Configuration.Designer.Channels
{
	[Channel]
	[DemandAccess(typeof(FieldControl))]
	public class FieldControlChannel : Channel
	{
		#region Methods

		/// <summary>
		/// Deletes a <see cref="FieldControl"/> and all it's childs.
		/// </summary>
		/// <param name="id">The id of the <see cref="FieldControl"/> to delete.</param>
		/// <returns>The <see cref="FieldControl"/> that was used to inherit only selected properties.</returns>
		[ChannelMethod]
		[DemandAccess(typeof(FieldControl), EntityAccessType.Delete)]
		internal FieldControl Delete(int id)
		{
			using (IDatabaseConnection con = Database.OpenConnection())
			{
				FieldControlDao dao = CreateDao<FieldControlDao>(con);
				FieldControl fieldControl = dao.ReadById(id, false);

				if (fieldControl == null)
				{
					return null;
				}

				if (fieldControl.ConfigId != Session.ConfigId)
				{
					throw new InvalidOperationException("Failed to delete field control! " +
						"Only field controls from the current configuration can be deleted.");
				}

				FieldGroupDao fieldGroupDao = CreateDao<FieldGroupDao>(con);
				FieldGroup fieldGroup = fieldGroupDao.ReadById(fieldControl.FieldGroupId);
				fieldControl.FieldGroupName = fieldGroup.Name;

				// delete in database.
				dao.Delete(id, true, null, true);

				// If this field control has no longer been inherited after it's deletion update it's field group
				FieldControl inheritedFieldControl = dao.ReadByGroupName(Session.ConfigurationHierarchy,
					fieldGroup.Name, fieldControl.FieldControlTypeId);

				if (fieldGroupDao.ReadById(fieldControl.FieldGroupId) == null ||
					inheritedFieldControl != null &&
					inheritedFieldControl.FieldGroupId != fieldControl.FieldGroupId)
				{
					OnEntityChange(new EntityChangeEventArgs
					{
						Entity = fieldGroup,
						Operation = EntityChangeOperation.Delete
					});
				}

				// notify changes.
				OnEntityChange(new EntityChangeEventArgs
				{
					Entity = fieldControl,
					Operation = EntityChangeOperation.Delete
				});

				// manage remote delete item.
				ManageRemoteDeletion(fieldControl, "create");

				return inheritedFieldControl;
			}
		}

		/// <summary>
		/// Copies a <see cref="FieldControl"/>.
		/// </summary>
		/// <param name="entity">The <see cref="FieldControl"/> defining the copy.</param>
		/// <returns>The id of the new <see cref="FieldControl"/>.</returns>
		[ChannelMethod]
		[DemandAccess(typeof(FieldControl), EntityAccessType.Create)]
		internal FieldControl Copy(FieldControl entity)
		{
			if (entity.ConfigId != Session.ConfigId)
			{
				throw new InvalidOperationException("Failed to copy field control! " +
					"Field controls can only be copied into the current configuration.");
			}

			using (IDatabaseConnection con = Database.OpenConnection())
			{
				FieldControlDao fieldControlDao = CreateDao<FieldControlDao>(con);

				if (entity.FieldGroupId < 0)
				{
					fieldControlDao.ApplyClosestFieldGroup(entity, Session.ConfigurationHierarchy);
				}

				var groupId = entity.FieldGroupId;

				if (entity.VerticalId < 0)
				{
					entity.VerticalId = Session.VerticalId;
				}
				// copy in database.
				int id = fieldControlDao.Copy(entity, null, true);
				FieldControl copiedFieldControl = fieldControlDao.ReadById(id, true);

				if (copiedFieldControl.FieldGroupId != groupId)
				{
					FieldGroupDao groupDao = CreateDao<FieldGroupDao>(con);
					var group = groupDao.ReadById(copiedFieldControl.FieldGroupId);
					OnEntityChange(new EntityChangeEventArgs
					{
						Entity = group,
						Operation = EntityChangeOperation.Create
					});
				}
				// manage remote delete item.
				ManageRemoteDeletion(copiedFieldControl, "delete");

				return copiedFieldControl;
			}
		}

		/// <summary>
		/// Creates a <see cref="FieldControl"/>.
		/// </summary>
		/// <param name="entity">The <see cref="FieldControl"/> to create.</param>
		/// <returns>The newly created <see cref="FieldControl"/>.</returns>
		[ChannelMethod]
		[DemandAccess(typeof(FieldControl), EntityAccessType.Create)]
		internal FieldControl Create(FieldControl entity)
		{
			if (entity.ConfigId >= 0 && entity.ConfigId != Session.ConfigId)
			{
				throw new InvalidOperationException("Failed to create field control! " +
					"Field controls can only be created in the current configuration.");
			}

			using (IDatabaseConnection con = Database.OpenConnection())
			{
				FieldControlDao fieldControlDao = CreateDao<FieldControlDao>(con);
				fieldControlDao.Create(entity, null);
				FieldControl fieldControl = fieldControlDao.ReadById(entity.Id, true);
				ManageRemoteDeletion(fieldControl, "delete");
				return fieldControl;
			}
		}

		/// <summary>
		/// Save the FieldControl attributes
		/// </summary>
		/// <param name="attributes"></param>
		/// <param name="fieldControlId"></param>
		/// <returns>A collection of FieldControl attributes.</returns>
		[ChannelMethod]
		[DemandAccess(typeof(FieldControl), EntityAccessType.Update)]
		internal IEntityCollection<FieldControlAttribute> SaveAttributes(
			FieldControlAttribute[] attributes, int fieldControlId)
		{
			using (IDatabaseConnection con = Database.OpenConnection())
			{
				FieldControlDao fieldControlDao = CreateDao<FieldControlDao>(con);
				FieldControl existingField = fieldControlDao.ReadById(fieldControlId);
				if (existingField != null && existingField.ConfigId != Session.ConfigId)
				{
					throw new InvalidOperationException("Failed to save field control attributes! " +
						"Only field controls from the current configuration can be updated.");
				}
				fieldControlDao.UpdateAttributes(fieldControlId, EntityCollection.Create(attributes));
				return fieldControlDao.FindAttributesById(fieldControlId);
			}
		}

		/// <summary>
		/// Returns the field control attribute types.
		/// </summary>
		/// <returns>The control types.</returns>
		[ChannelMethod]
		internal IEnumerable<FieldAttributeType> ReadFieldAttributeTypes()
		{
			using (IDatabaseConnection con = Database.OpenConnection())
			{
				return CreateDao<FieldAttributeTypeDao>(con).Find();
			}
		}

		/// <summary>
		/// Reads a field control.
		/// </summary>
		/// <param name="id">The field control id</param>
		/// <returns>The field con trol.</returns>
		[ChannelMethod]
		internal FieldControl Read(int id)
		{
			using (IDatabaseConnection con = Database.OpenConnection())
			{
				FieldControlDao dao = CreateDao<FieldControlDao>(con);
				FieldControl fieldControl = dao.ReadById(id, true);
				if (fieldControl != null)
				{
					fieldControl.LastModifyTime = GetLastModifyTime(fieldControl.Id, "FieldControl");
					fieldControl.OverrideMissedChanges = false;
				}
				return fieldControl;
			}
		}

		/// <summary>
		/// Returns a field control by the specified name and control type.
		/// </summary>
		/// <param name="name">The name.</param>
		/// <param name="controlType">The control type.</param>
		/// <returns>The field control.</returns>
		[ChannelMethod]
		internal FieldControl ReadByName(string name, string controlType)
		{
			using (IDatabaseConnection con = Database.OpenConnection())
			{
				FieldControlDao dao = CreateDao<FieldControlDao>(con);
				IDesignerSession session = Session;
				FieldControlKeyInfo info = dao.ReadKeyInfo(name,
					controlType ?? "Details", session.ConfigurationHierarchy);

				// nothing found.
				if (info == null)
				{
					return null;
				}

				// read in field control.
				return dao.ReadById(info.FieldControlId, true);
			}
		}

		/// <summary>
		/// Updates a <see cref="FieldControl"/>.
		/// </summary>
		/// <param name="entity">The <see cref="FieldControl"/> defining the update.</param>
		/// <param name="history">The history to be created.</param>
		[ChannelMethod]
		[DemandAccess(typeof(FieldControl), EntityAccessType.Update)]
		internal FieldControl Update(UpdateableFieldControl entity, Contracts.Services.UnitHistoryInfo history)
		{
			//conflict handling
			if (entity.LastModifyTime != null && !entity.OverrideMissedChanges)
			{
				string lastModifyTime = GetLastModifyTime(entity.Id, "FieldControl");
				if (lastModifyTime != null &&
					string.Compare(lastModifyTime, entity.LastModifyTime, true) > 0)
				{
					return new FieldControl() { LastModifyTime = ConfigUnitAlreadyModifiedTag };
				}
			}

			using (IDatabaseConnection con = Database.OpenConnection())
			using (IDatabaseTransaction transaction = con.BeginTransaction())
			{
				FieldControlDao fieldControlDao = CreateDao<FieldControlDao>(con);
				FieldControl fieldControl = this.BuildFieldControl(entity);
				bool exisitingFieldcontrol = (entity.Id >= 0);
				// if the field control is new remove it from the ids.
				if (!exisitingFieldcontrol)
				{
					ManageRemoteDeletion(fieldControl, "delete");
				}
				else
				{
					var existingField = fieldControlDao.ReadById(entity.Id);
					if (existingField != null && (existingField.ConfigId != Session.ConfigId))
					{
						throw new InvalidOperationException("Failed to update field control! " +
							"Only field controls from the current configuration can be updated.");
					}
				}
				new Dao.Commands.FieldControlUpdateCommand(fieldControlDao)
				{
					Entity = fieldControl,
					History = history
				}.Execute();
				transaction.Commit();

				// notify changes.
				OnEntityChange(new EntityChangeEventArgs
				{
					Entity = fieldControl,
					Operation = exisitingFieldcontrol ? EntityChangeOperation.Update : EntityChangeOperation.Create
				});
				FieldControl result = fieldControlDao.ReadById(fieldControl.Id, true);

				if (result != null)
				{
					result.LastModifyTime = GetLastModifyTime(result.Id, "FieldControl");
					result.OverrideMissedChanges = false;
				}
				return result;
			}
		}

		/// <summary>
		/// publishes a <see cref="FieldControl"/> and all it's childs to the parent configuration.
		/// </summary>
		/// <param name="fieldControlId">The id of the <see cref="FieldControl"/> to copy.</param>
		/// <param name="history">The unit history to create.</param> 
		/// <returns>The new <see cref="FieldControl"/>.</returns>
		[ChannelMethod]
		[DemandAccess(typeof(FieldControl), EntityAccessType.Publish)]
		internal FieldControl PublishToParent(int fieldControlId, Contracts.Services.UnitHistoryInfo history)
		{
			using (IDatabaseConnection con = Database.OpenConnection())
			{
				FieldControlDao dao = CreateDao<FieldControlDao>(con);
				FieldControl inheritedFieldControl = dao.ReadById(fieldControlId);

				TextGroupDao textGroupDao = CreateDao<TextGroupDao>(con);
				TextGroup selfAdmin = textGroupDao.ReadByName(Session.ConfigurationHierarchy, "SelfAdmin_FieldControl");

				// publish in database.
				FieldControl copy = dao.PublishToParent(Session.ConfigurationHierarchy, fieldControlId,
					history);

				TextGroup textGroup = selfAdmin != null ? textGroupDao.ReadById(selfAdmin.Id) : null;

				if (inheritedFieldControl.FieldGroupId != copy.FieldGroupId)
				{
					FieldGroupDao groupDao = CreateDao<FieldGroupDao>(con);
					var group = groupDao.ReadById(copy.FieldGroupId);
					OnEntityChange(new EntityChangeEventArgs
					{
						Entity = group,
						Operation = EntityChangeOperation.Create
					});
				}
				// notify changes.
				OnEntityChange(new EntityChangeEventArgs
				{
					Entity = copy,
					Operation = EntityChangeOperation.Create
				});
				if (textGroup != null)
				{
					OnEntityChange(new EntityChangeEventArgs
					{
						Entity = textGroup,
						Operation = EntityChangeOperation.Create
					});
				}
				return copy;
			}
		}
        private FieldControl BuildFieldControl(UpdateableFieldControl fieldControl)
		{
			FieldControl builtFieldControl = new FieldControl
			{
				ControlType = fieldControl.ControlType,
				Id = fieldControl.Id,
				ConfigId = fieldControl.ConfigId < 0 ? Session.ConfigId : fieldControl.ConfigId,
				VerticalId = Session.VerticalId,
				FieldGroupId = fieldControl.FieldGroupId,
				FieldGroupName = fieldControl.FieldGroupName,
				FieldGroupInfoId = fieldControl.FieldGroupInfoId,
				TableId = fieldControl.TableId,
				ExtendsParent = fieldControl.ExtendsParent,
				Description = fieldControl.Description,
			};

			// Get panel ids.
			int id = 1;
			IDictionary<string, int> idsByName = (fieldControl.Panels ?? new UpdateableFieldControlPanel[0])
				.ToDictionary(p => p.Name, p => id++);

			// Helper method to get the id of a panel by its name.
			Func<string, int> idByName = (name) =>
			{
				if (name == null)
				{
					return 0;
				}
				else
				{	
					int panelId;
					idsByName.TryGetValue(name, out panelId);
					return panelId;
				}			
			};

			//Build panels and fields.
			List<FieldControlPanel> panels = new List<FieldControlPanel>();
			List<FieldControlField> fields = new List<FieldControlField>();

			int fieldId = 1;	//Silly hack for now since the field id:s must be unique across control types.

			if (fieldControl.Panels != null)
			{
				for (int i = 0; i < fieldControl.Panels.Length; i++)
				{
					UpdateableFieldControlPanel panel = fieldControl.Panels[i];

					if (panel.Name == null)
					{
						throw new ArgumentException(
							"Failed to build field control! " +
							"Property 'Name' must not be null for panels.");
					}

					int newPanelId = i + 1;
					int processId = Convert.ToInt32(panel.ProcessId, CultureInfo.CurrentCulture);

					FieldControlPanel fieldControlPanel = new FieldControlPanel
					{
						Id = newPanelId,
						Name = panel.Name,
						TextGroupId = panel.TextGroupId,
						TextId = panel.TextId,
						Type_ = panel.Type_,
						ProcessId = processId,
						AddToPanel = idByName(panel.AddToPanel),
						ParentId = idByName(panel.ParentName),
						Order = i,
						ExtendAction = panel.ExtendAction,
						DisplayAs = panel.DisplayAs,
					};

					//Transfer attributes. Make sure they are added in the correct order.
					if (panel.Attributes != null)
					{
						for (int entry = 0; entry < panel.Attributes.Length; entry++)
						{
							panel.Attributes[entry].Entry = entry;
							fieldControlPanel.Attributes.Add(panel.Attributes[entry]);
						}
					}

					panels.Add(fieldControlPanel);

					//Transfer all fields for this panel
					if (panel.Fields != null)
					{
						foreach (FieldControlField f in panel.Fields)
						{
							f.FieldControlId = builtFieldControl.FieldControlTypeId;
							f.PanelId = newPanelId;
							f.Id = fieldId++;
						}

						fields.AddRange(panel.Fields);
					}
				}
			}

			//Give each sub-entity the correct parent id
			builtFieldControl.Panels.Build(null, panels);
			builtFieldControl.Fields.Build(null, fields);
			builtFieldControl.Attributes.Build(null, fieldControl.Attributes);
			builtFieldControl.FieldAttributes.Build(null, fieldControl.FieldAttributes);
			builtFieldControl.SortFields.Build(null, fieldControl.SortFields);

			//Hack - update sub-entities
			builtFieldControl.SetId(builtFieldControl.Id);

			return builtFieldControl;
		}

		[ChannelMethod]
		internal IEnumerable<FieldControlEditMode> ReadEditModes()
        {
            using (IDatabaseConnection con = Database.OpenConnection())
            {
                return CreateDao<FieldControlEditModeDao>(con).Find();
            }
        }
        internal IEnumerable<FieldControlTypeInfo> ReadControlTypes()
        {
            using (IDatabaseConnection con = Database.OpenConnection())
            {
                return CreateDao<FieldControlTypeInfoDao>(con).Find();
            }
        }

		/// <summary>
		/// Deletes the customizations of a <see cref="FieldControl"/>.
		/// </summary>
		/// <param name="id">The fieldControl id.</param>
		/// <returns><c>True</c> if the <see cref="FieldControl"/> customizations where deleted, <c>false</c> otherwise.</returns>
		[ChannelMethod]
		[DemandAccess(typeof(FieldControl), EntityAccessType.Update)]
		internal bool DeleteFieldControlCustomizations(int id)
		{
			using (IDatabaseConnection con = Database.OpenConnection())
			{
				FieldControlDao dao = CreateDao<FieldControlDao>(con);
				FieldControl fieldControl = dao.ReadById(id);

				if (fieldControl == null)
				{
					return false;
				}

				if (fieldControl.ConfigId != Session.ConfigId)
				{
					throw new InvalidOperationException("Failed to delete customizations! " +
						"Only customizations from the current configuration can be deleted.");
				}

				// delete in database.
				dao.DeleteFieldControlCustomizations(id);

				// notify changes.
				OnEntityChange(new EntityChangeEventArgs
				{
					Entity = fieldControl,
					Operation = EntityChangeOperation.Delete
				});

				return true;
			}
		}

		/// <summary>
		/// Adds or updates the <see cref="RemoteDeleteItem"/>s for the passed <see cref="IEntity"/>.
		/// It depends on the user group.
		/// </summary>
		/// <param name="entity">The <see cref="IEntity"/> for which the <see cref="RemoteDeleteItem"/> must be determined and added or updated.</param>
		private void ManageRemoteDeletion(IEntity entity, string operation)
		{
			if (!UserGroups.IsCustomer(Session.UserGroup))
			{
				return;
			}

			using (IDatabaseConnection con = Database.OpenConnection())
			{
				RemoteDeleteItemDao dao = CreateDao<RemoteDeleteItemDao>(con);
				RemoteDeleteItem item = new RemoteDeleteItem
				{
					ConfigId = entity.ConfigId,
					VerticalId = entity.VerticalId,

					UnitType = "FieldControl",
					Unit = entity.Name,
					SubUnit = entity.SubName,
					Flag = 1
				};

				switch (operation)
				{
					case "create":
						dao.Create(item);
						break;

					case "delete":
						dao.Delete(item);
						break;

					default:
						throw new NotSupportedException("Unsupported operation.");
				}
			}
		}

		/// <summary>
		/// Represents a <see cref="FieldControlPanel"/>.
		/// </summary>
		[System.CodeDom.Compiler.GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
		internal class UpdateableFieldControlPanel
		{
			public UpdateableFieldControlPanel()
			{
				this.TextGroupId = -1;
				this.TextId = -1;
			}

			public string Name
			{
				get;
				set;
			}


			public int TextGroupId
			{
				get;
				set;
			}

			public int TextId
			{
				get;
				set;
			}

			public string Type_
			{
				get;
				set;
			}

			public string ProcessId
			{
				get;
				set;
			}

			public string AddToPanel
			{
				get;
				set;
			}

			public string ParentName
			{
				get;
				set;
			}

			public int Order
			{
				get;
				set;
			}

			public int ExtendAction
			{
				get;
				set;
			}

			public int DisplayAs
			{
				get;
				set;
			}

			/// <summary>
			/// A collection of the <see cref="FieldControlField"/>s in the <see cref="FieldControlPanel"/>.
			/// </summary>
			public FieldControlField[] Fields
			{
				get;
				set;
			}

			/// <summary>
			/// A collection of the <see cref="FieldControlPanelAttribute"/>s in the <see cref="FieldControlPanel"/>.
			/// </summary>
			public FieldControlPanelAttribute[] Attributes
			{
				get;
				set;
			}
		}

		/// <summary>
		/// Updateable FieldControl, to prevent data manipulations from the out side.
		/// </summary>
		[System.CodeDom.Compiler.GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
		internal class UpdateableFieldControl
		{
			public UpdateableFieldControl()
			{
				this.Id = -1;
				this.ConfigId = -1;
				this.FieldGroupInfoId = -1;
				this.FieldGroupId = -1;
				this.TableId = -1;
			}

			public int Id
			{
				get;
				set;
			}

			public int ConfigId
			{
				get;
				set;
			}

			public int FieldGroupId
			{
				get;
				set;
			}

			public string FieldGroupName
			{
				get;
				set;
			}

			public int FieldGroupInfoId
			{
				get;
				set;
			}

			public int TableId
			{
				get;
				set;
			}

			public bool ExtendsParent
			{
				get;
				set;
			}

			public string Description
			{
				get;
				set;
			}

			public string LastModifyTime
			{
				get;
				set;
			}

			public bool OverrideMissedChanges
			{
				get;
				set;
			}

			public FieldControlType ControlType
			{
				get;
				set;
			}

			/// <summary>
			/// A collection of the <see cref="FieldControlPanel"/>s in the <see cref="FieldControl"/>.
			/// </summary>
			public UpdateableFieldControlPanel[] Panels
			{
				get;
				set;
			}

			/// <summary>
			/// A collection of the <see cref="FieldControlSortField"/>s in the <see cref="FieldControl"/>.
			/// </summary>
			public FieldControlSortField[] SortFields
			{
				get;
				set;
			}

			/// <summary>
			/// A collection of the <see cref="FieldControlAttribute"/>s in the <see cref="FieldControl"/>.
			/// </summary>
			public FieldControlAttribute[] Attributes
			{
				get;
				set;
			}

			/// <summary>
			/// A collection of the <see cref="FieldAttribute"/>s in the <see cref="FieldControl"/>.
			/// </summary>
			public FieldAttribute[] FieldAttributes
			{
				get;
				set;
			}
		}
		#endregion
	}
}
