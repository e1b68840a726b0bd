using System.CodeDom.Compiler;

namespace update.Crm.Schema
{
    [GeneratedCode("update.datamodel.codegenerator", "8.0")]
    [FieldIds("WF")]
    public static class WorkflowFieldIds
    {
        public const int Name = 0;
        public const int Title = 1;
        public const int Description = 2;
        public const int Processes = 3;
    }
}
