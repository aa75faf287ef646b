namespace TraderHelperBasic {
    using System.Runtime.Serialization;


    [System.Runtime.Serialization.DataContractAttribute(Name="MT4_Order", Namespace="http://schemas.datacontract.org/2004/07/TraderHelperBasic")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class MT4_Order : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private int arrowcolorField;
        
        private double askField;
        
        private double bidField;
        
        private string commentField;
        
        private string descriptionField;
        
        private int digitsField;
        
        private bool enable_trailingstopField;
        
        private string expirationdateField;
        
        private int groupidField;
        
        private int indexField;
        
        private int magicnumberField;
        
        private double mindistField;
        
        private MT4_OrderMode ordermodeField;
        
        private MT4_OrderType ordertypeField;
        
        private double pointvalField;
        
        private double priceField;
        
        private bool relative_entryField;
        
        private bool relative_slField;
        
        private bool relative_tpField;
        
        private int slippageField;
        
        private double stoplossField;
        
        private string symbolField;
        
        private double takeprofitField;
        
        private int ticketnumberField;
        
        private double trailingstopField;
        
        private double trigger_trailingstopField;
        
        private double volumeField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public int arrowcolor {
            get {
                return this.arrowcolorField;
            }
            set {
                this.arrowcolorField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public double ask {
            get {
                return this.askField;
            }
            set {
                this.askField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public double bid {
            get {
                return this.bidField;
            }
            set {
                this.bidField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string comment {
            get {
                return this.commentField;
            }
            set {
                this.commentField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public int digits {
            get {
                return this.digitsField;
            }
            set {
                this.digitsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool enable_trailingstop {
            get {
                return this.enable_trailingstopField;
            }
            set {
                this.enable_trailingstopField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string expirationdate {
            get {
                return this.expirationdateField;
            }
            set {
                this.expirationdateField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public int groupid {
            get {
                return this.groupidField;
            }
            set {
                this.groupidField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public int index {
            get {
                return this.indexField;
            }
            set {
                this.indexField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public int magicnumber {
            get {
                return this.magicnumberField;
            }
            set {
                this.magicnumberField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public double mindist {
            get {
                return this.mindistField;
            }
            set {
                this.mindistField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public MT4_OrderMode ordermode {
            get {
                return this.ordermodeField;
            }
            set {
                this.ordermodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public MT4_OrderType ordertype {
            get {
                return this.ordertypeField;
            }
            set {
                this.ordertypeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public double pointval {
            get {
                return this.pointvalField;
            }
            set {
                this.pointvalField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public double price {
            get {
                return this.priceField;
            }
            set {
                this.priceField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool relative_entry {
            get {
                return this.relative_entryField;
            }
            set {
                this.relative_entryField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool relative_sl {
            get {
                return this.relative_slField;
            }
            set {
                this.relative_slField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool relative_tp {
            get {
                return this.relative_tpField;
            }
            set {
                this.relative_tpField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public int slippage {
            get {
                return this.slippageField;
            }
            set {
                this.slippageField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public double stoploss {
            get {
                return this.stoplossField;
            }
            set {
                this.stoplossField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public string symbol {
            get {
                return this.symbolField;
            }
            set {
                this.symbolField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public double takeprofit {
            get {
                return this.takeprofitField;
            }
            set {
                this.takeprofitField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public int ticketnumber {
            get {
                return this.ticketnumberField;
            }
            set {
                this.ticketnumberField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public double trailingstop {
            get {
                return this.trailingstopField;
            }
            set {
                this.trailingstopField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public double trigger_trailingstop {
            get {
                return this.trigger_trailingstopField;
            }
            set {
                this.trigger_trailingstopField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public double volume {
            get {
                return this.volumeField;
            }
            set {
                this.volumeField = value;
            }
        }
    }
    
    [System.Runtime.Serialization.DataContractAttribute(Name="MT4Position", Namespace="http://schemas.datacontract.org/2004/07/TraderHelperBasic")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class MT4Position : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private int OCOnumberField;
        
        private double askField;
        
        private double bidField;
        
        private string commentField;
        
        private double commissionField;
        
        private int digitsField;
        
        private double entrypriceField;
        
        private bool hastrailingstopField;
        
        private string[] histField;
        
        private bool isOCOField;
        
        private long l_timeenteredField;
        
        private long l_timeexitedField;
        
        private long l_timemodifyField;
        
        private double lotsizeField;
        
        private int magicnumberField;
        
        private double netprofitField;
        
        private MT4_OrderMode ordermodeField;
        
        private double orderpriceField;
        
        private MT4_OrderType ordertypeField;
        
        private double pointvalField;
        
        private double profitField;
        
        private double stoplossField;
        
        private double stoptriggerField;
        
        private double swapField;
        
        private string symbolField;
        
        private double takeprofitField;
        
        private int ticketnumberField;
        
        private double tickvalueField;
        
        private string timeenteredField;
        
        private string timeexitedField;
        
        private double trailingstopField;
        
        private double volumeField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int OCOnumber {
            get {
                return this.OCOnumberField;
            }
            set {
                this.OCOnumberField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double ask {
            get {
                return this.askField;
            }
            set {
                this.askField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double bid {
            get {
                return this.bidField;
            }
            set {
                this.bidField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string comment {
            get {
                return this.commentField;
            }
            set {
                this.commentField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double commission {
            get {
                return this.commissionField;
            }
            set {
                this.commissionField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int digits {
            get {
                return this.digitsField;
            }
            set {
                this.digitsField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double entryprice {
            get {
                return this.entrypriceField;
            }
            set {
                this.entrypriceField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool hastrailingstop {
            get {
                return this.hastrailingstopField;
            }
            set {
                this.hastrailingstopField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string[] hist {
            get {
                return this.histField;
            }
            set {
                this.histField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool isOCO {
            get {
                return this.isOCOField;
            }
            set {
                this.isOCOField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long l_timeentered {
            get {
                return this.l_timeenteredField;
            }
            set {
                this.l_timeenteredField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long l_timeexited {
            get {
                return this.l_timeexitedField;
            }
            set {
                this.l_timeexitedField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long l_timemodify {
            get {
                return this.l_timemodifyField;
            }
            set {
                this.l_timemodifyField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double lotsize {
            get {
                return this.lotsizeField;
            }
            set {
                this.lotsizeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int magicnumber {
            get {
                return this.magicnumberField;
            }
            set {
                this.magicnumberField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double netprofit {
            get {
                return this.netprofitField;
            }
            set {
                this.netprofitField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public MT4_OrderMode ordermode {
            get {
                return this.ordermodeField;
            }
            set {
                this.ordermodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double orderprice {
            get {
                return this.orderpriceField;
            }
            set {
                this.orderpriceField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public MT4_OrderType ordertype {
            get {
                return this.ordertypeField;
            }
            set {
                this.ordertypeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double pointval {
            get {
                return this.pointvalField;
            }
            set {
                this.pointvalField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double profit {
            get {
                return this.profitField;
            }
            set {
                this.profitField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double stoploss {
            get {
                return this.stoplossField;
            }
            set {
                this.stoplossField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double stoptrigger {
            get {
                return this.stoptriggerField;
            }
            set {
                this.stoptriggerField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double swap {
            get {
                return this.swapField;
            }
            set {
                this.swapField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string symbol {
            get {
                return this.symbolField;
            }
            set {
                this.symbolField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double takeprofit {
            get {
                return this.takeprofitField;
            }
            set {
                this.takeprofitField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ticketnumber {
            get {
                return this.ticketnumberField;
            }
            set {
                this.ticketnumberField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double tickvalue {
            get {
                return this.tickvalueField;
            }
            set {
                this.tickvalueField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string timeentered {
            get {
                return this.timeenteredField;
            }
            set {
                this.timeenteredField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string timeexited {
            get {
                return this.timeexitedField;
            }
            set {
                this.timeexitedField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double trailingstop {
            get {
                return this.trailingstopField;
            }
            set {
                this.trailingstopField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double volume {
            get {
                return this.volumeField;
            }
            set {
                this.volumeField = value;
            }
        }
    }
    
    [System.Runtime.Serialization.DataContractAttribute(Name="MT4ModifyPosition", Namespace="http://schemas.datacontract.org/2004/07/TraderHelperBasic")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class MT4ModifyPosition : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private double entrypriceField;
        
        private MT4_OrderMode ordermodeField;
        
        private MT4_PlaySound playsoundField;
        
        private bool relative_slField;
        
        private bool relative_tpField;
        
        private double stoplossField;
        
        private double takeprofitField;
        
        private int ticketnumberField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public double entryprice {
            get {
                return this.entrypriceField;
            }
            set {
                this.entrypriceField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public MT4_OrderMode ordermode {
            get {
                return this.ordermodeField;
            }
            set {
                this.ordermodeField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public MT4_PlaySound playsound {
            get {
                return this.playsoundField;
            }
            set {
                this.playsoundField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool relative_sl {
            get {
                return this.relative_slField;
            }
            set {
                this.relative_slField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool relative_tp {
            get {
                return this.relative_tpField;
            }
            set {
                this.relative_tpField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public double stoploss {
            get {
                return this.stoplossField;
            }
            set {
                this.stoplossField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public double takeprofit {
            get {
                return this.takeprofitField;
            }
            set {
                this.takeprofitField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public int ticketnumber {
            get {
                return this.ticketnumberField;
            }
            set {
                this.ticketnumberField = value;
            }
        }
    }
    
    [System.Runtime.Serialization.DataContractAttribute(Name="MT4_PartialOrderClose", Namespace="http://schemas.datacontract.org/2004/07/TraderHelperBasic")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public struct MT4_PartialOrderClose : System.Runtime.Serialization.IExtensibleDataObject {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private int ticketnumberField;
        
        private double volumeField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public int ticketnumber {
            get {
                return this.ticketnumberField;
            }
            set {
                this.ticketnumberField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public double volume {
            get {
                return this.volumeField;
            }
            set {
                this.volumeField = value;
            }
        }
    }
    
    [System.Runtime.Serialization.DataContractAttribute(Name="MT4_TrailingStop", Namespace="http://schemas.datacontract.org/2004/07/TraderHelperBasic")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class MT4_TrailingStop : object, System.Runtime.Serialization.IExtensibleDataObject
    {
        
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private double cur_stoplossField;
        
        private int magicnumberField;
        
        private double stoplevelField;
        
        private int ticketnumberField;
        
        private double triggerField;
        
        private bool triggerhitField;
        
        private MT4_OrderType typeField;
        
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public double cur_stoploss {
            get {
                return this.cur_stoplossField;
            }
            set {
                this.cur_stoplossField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public int magicnumber {
            get {
                return this.magicnumberField;
            }
            set {
                this.magicnumberField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public double stoplevel {
            get {
                return this.stoplevelField;
            }
            set {
                this.stoplevelField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public int ticketnumber {
            get {
                return this.ticketnumberField;
            }
            set {
                this.ticketnumberField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public double trigger {
            get {
                return this.triggerField;
            }
            set {
                this.triggerField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public bool triggerhit {
            get {
                return this.triggerhitField;
            }
            set {
                this.triggerhitField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public MT4_OrderType type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
            }
        }
    }
}
