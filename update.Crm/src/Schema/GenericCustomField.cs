/*
 * Wraps one static field schema and produces a fresh copy of it on each request.
 * CreateDynamicFieldSchema clones the static schema, which must implement ICloneable, and then
 * picks the copy's label. An alternative label from IInfoAreaSchemaProviderService wins when that
 * service is registered and returns one; otherwise a CustomFieldSchema supplies its label for the
 * session language when that is non-empty; otherwise the cloned label stays.
 */
using System;
using update.Crm.Contracts;
using update.Crm.Contracts.Schema;
using update.Crm.Contracts.Services;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;

namespace update.Crm.Schema
{
    internal class GenericCustomField : ICustomField
    {
         private readonly IFieldSchema _fieldSchema;

         public GenericCustomField(IFieldSchema fieldSchema)
         {
             _fieldSchema = fieldSchema ?? throw new ArgumentNullException(nameof(fieldSchema));
         }

        public IFieldSchema StaticFieldSchema => _fieldSchema;

         public IFieldSchema CreateDynamicFieldSchema(IServiceLocator services)
         {
             if (services == null) throw new ArgumentNullException(nameof(services));

             // Only the clone is relabelled; the wrapped static schema keeps its own label.
             var infoAreaSchema = (IFieldSchema)((ICloneable)StaticFieldSchema).Clone();
             
             IAlternativeFieldSchema alternative = null;
             // TryGet is used so that an unregistered provider service simply leaves alternative
             // null.
             var service = services.TryGet<IInfoAreaSchemaProviderService>();
             if (service != null)
             {
                 alternative = service.GetFieldSchema(_fieldSchema.InfoAreaId, _fieldSchema.FieldId);
             }
            
             if (alternative != null)
             {
                 infoAreaSchema.Label = alternative.Label;
             }
             else
             {
                 if (_fieldSchema is CustomFieldSchema castedFieldSchema)
                 {
                     var session = services.Get<ICrmBaseSession>();
                     var customLabel = castedFieldSchema.GetLabel(session.Language);
                     if (!string.IsNullOrEmpty(customLabel))
                     {
                         infoAreaSchema.Label = customLabel;
                     }
                 }
             }

             return infoAreaSchema;
         }
    }
}
