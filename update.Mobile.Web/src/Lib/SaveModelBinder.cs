/*
 * Lets an action bind to the saver-specific save model. The posted '<model>.type' value selects a
 * record saver, and the saver's model type is instantiated and stamped with that type. It is then
 * installed as the binding metadata, so the default binder fills that concrete type's properties.
 */
using System;
using System.Web.Mvc;
using update.Lib;
using update.Lib.Extensions;
using update.Mobile.Models;
using update.Mobile.Services.RecordSavers;
using update.Mobile.Web.Controllers;

namespace update.Mobile.Web.Lib
{
	public class SaveModelBinder : DefaultModelBinder
	{
		protected override object CreateModel(ControllerContext controllerContext, ModelBindingContext bindingContext, Type modelType)
		{
			var keyType = bindingContext.ModelName + ".type";
			var type = bindingContext.ValueProvider.GetValue(keyType).AttemptedValue;
			var mobileController = (MobileController)controllerContext.Controller;
			var saver = RecordSaver.Get(mobileController.Services, type);
			var saveModelType = saver.ModelType;
			var saveModel = (ISaveModel)ActivatorTools.CreateInstance(saveModelType);
			saveModel.Type = type;
			bindingContext.ModelMetadata = ModelMetadataProviders.Current.GetMetadataForType(null, saveModelType);
			bindingContext.ModelMetadata.Model = saveModel;
			return saveModel;
		}
	}
}
