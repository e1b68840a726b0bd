namespace update.Crm.Contracts.Services {
    
    [System.CodeDom.Compiler.GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
    public enum QuestionPortfolioAxis {
        
        None = 0,
        
        AxisX = 1,
        
        AxisY = 2,
    }

    [System.CodeDom.Compiler.GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
    public enum QuestionType {
        
        None = 0,
        
        Single = 1,
        
        Multiple = 2,
        
        Field = 3,
        
        Free = 4,
    }

    [System.CodeDom.Compiler.GeneratedCode("update.xsd.codegenerator.wcf", "8.0")]
    public enum SurveyProvideType {
        
        State = 0,
        
        View = 1,
    }
}
