namespace update.Crm.Contracts.Services {
    using System.CodeDom.Compiler;
    using System.Xml.Serialization;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    public partial class Portfolio {
        
        private int numberOfRowsField;
        
        private int numberOfColumnsField;
        
        private string percentageRowsField;
        
        private string percentageColumnsField;
        
        private PortfolioSector[] sectorsField;

        public int NumberOfRows {
            get {
                return this.numberOfRowsField;
            }
            set {
                this.numberOfRowsField = value;
            }
        }
        
        public int NumberOfColumns {
            get {
                return this.numberOfColumnsField;
            }
            set {
                this.numberOfColumnsField = value;
            }
        }
        
        public string PercentageRows {
            get {
                return this.percentageRowsField;
            }
            set {
                this.percentageRowsField = value;
            }
        }
        
        public string PercentageColumns {
            get {
                return this.percentageColumnsField;
            }
            set {
                this.percentageColumnsField = value;
            }
        }

        public PortfolioSector[] Sectors {
            get {
                return this.sectorsField;
            }
            set {
                this.sectorsField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    public partial class PortfolioSector {
        
        private PortfolioSectorCoordinates coordinatesField;
        
        private int colorField;
        
        private string nameField;
        
        private string resultField;
        
        private string classificationField;
        
        public PortfolioSectorCoordinates Coordinates {
            get {
                return this.coordinatesField;
            }
            set {
                this.coordinatesField = value;
            }
        }
        
        public int Color {
            get {
                return this.colorField;
            }
            set {
                this.colorField = value;
            }
        }
        
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        public string Result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
        
        public string Classification {
            get {
                return this.classificationField;
            }
            set {
                this.classificationField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    public partial class PortfolioSectorCoordinates {
        
        private int rowNoField;
        
        private int columnNoField;
        
        public int RowNo {
            get {
                return this.rowNoField;
            }
            set {
                this.rowNoField = value;
            }
        }
        
        public int ColumnNo {
            get {
                return this.columnNoField;
            }
            set {
                this.columnNoField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    public partial class PortfolioCalculationResult {
        
        private double xField;
        
        private double yField;
        
        private string textField;
        
        public double X {
            get {
                return this.xField;
            }
            set {
                this.xField = value;
            }
        }
        
        public double Y {
            get {
                return this.yField;
            }
            set {
                this.yField = value;
            }
        }
        
        public string Text {
            get {
                return this.textField;
            }
            set {
                this.textField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    public partial class PortfolioChartInfo {
        
        private string labelXAxisField;
        
        private string labelYAxisField;
        
        private double[] percentagesRowsField;
        
        private double[] percentagesColumnsField;
        
        private PortfolioSectorResult[] sectorsField;
        
        public string LabelXAxis {
            get {
                return this.labelXAxisField;
            }
            set {
                this.labelXAxisField = value;
            }
        }
        
        public string LabelYAxis {
            get {
                return this.labelYAxisField;
            }
            set {
                this.labelYAxisField = value;
            }
        }
        
        public double[] PercentagesRows {
            get {
                return this.percentagesRowsField;
            }
            set {
                this.percentagesRowsField = value;
            }
        }
        
        public double[] PercentagesColumns {
            get {
                return this.percentagesColumnsField;
            }
            set {
                this.percentagesColumnsField = value;
            }
        }

        public PortfolioSectorResult[] Sectors {
            get {
                return this.sectorsField;
            }
            set {
                this.sectorsField = value;
            }
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("update.xsd.codegenerator.wcf", "8.0")]
    public partial class PortfolioSectorResult {
        
        private PortfolioSectorCoordinates[] cellsField;
        
        private string colorField;
        
        private string nameField;
        
        private string resultField;
        
        private string classificationField;
        
        public PortfolioSectorCoordinates[] Cells {
            get {
                return this.cellsField;
            }
            set {
                this.cellsField = value;
            }
        }

        public string Color {
            get {
                return this.colorField;
            }
            set {
                this.colorField = value;
            }
        }
        
        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        public string Result {
            get {
                return this.resultField;
            }
            set {
                this.resultField = value;
            }
        }
        
        public string Classification {
            get {
                return this.classificationField;
            }
            set {
                this.classificationField = value;
            }
        }
    }
}
