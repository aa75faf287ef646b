#pragma warning disable 1591

[System.ServiceModel.ServiceContractAttribute(Name="FXI - Trader Helper Server Interface Contract", Namespace="http://TraderHelperBasic.ServiceModel", ConfigurationName="FXITraderHelperServerInterfaceContract")]
[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
public interface FXITraderHelperServerInterfaceContract {
    
    [System.ServiceModel.OperationContractAttribute(Action="http://TraderHelperBasic.ServiceModel/FXI_x0020_-_x0020_Trader_x0020_Helper_x0020_Server_x0020_Interface_x0020_Contract/SetAccountUserName", ReplyAction="http://TraderHelperBasic.ServiceModel/FXI_x0020_-_x0020_Trader_x0020_Helper_x0020_Server_x0020_Interface_x0020_Contract/SetAccountUserNameResponse")]
    void SetAccountUserName(string username);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://TraderHelperBasic.ServiceModel/FXI_x0020_-_x0020_Trader_x0020_Helper_x0020_Server_x0020_Interface_x0020_Contract/SetAccountInformation", ReplyAction="http://TraderHelperBasic.ServiceModel/FXI_x0020_-_x0020_Trader_x0020_Helper_x0020_Server_x0020_Interface_x0020_Contract/SetAccountInformationResponse")]
    void SetAccountInformation(double balance, string company, double credit, string currency, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.U1)] bool demo, double equity, double freemargin, double freemarginmode, int leverage, double margin, string name, int number, double profit, string server, int stopoutlevel, int stopoutmode, string terminalcompany, string terminalname, string terminalpath);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://TraderHelperBasic.ServiceModel/FXI_x0020_-_x0020_Trader_x0020_Helper_x0020_Server_x0020_Interface_x0020_Contract/AddSymbolList", ReplyAction="http://TraderHelperBasic.ServiceModel/FXI_x0020_-_x0020_Trader_x0020_Helper_x0020_Server_x0020_Interface_x0020_Contract/AddSymbolListResponse")]
    void AddSymbolList(string symbol);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://TraderHelperBasic.ServiceModel/FXI_x0020_-_x0020_Trader_x0020_Helper_x0020_Server_x0020_Interface_x0020_Contract/AddSymbolInformation", ReplyAction="http://TraderHelperBasic.ServiceModel/FXI_x0020_-_x0020_Trader_x0020_Helper_x0020_Server_x0020_Interface_x0020_Contract/AddSymbolInformationResponse")]
    void AddSymbolInformation(double ask, double atr, int atrper, double bid, double digits, double expiration, double high, double lotsize, double lotstep, double low, double margin_freeze, double margin_hedge, double margin_initial, double margin_maintain, double margin_require, double margincalcmode, double maxlot, double minlot, double point, double profitcalcmode, double spread, double starting, double stoplevel, double swaplong, double swapshort, double swaptype, string symbol, double ticksize, double tickvalue, double time, int timeframe, double tradeallowed);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://TraderHelperBasic.ServiceModel/FXI_x0020_-_x0020_Trader_x0020_Helper_x0020_Server_x0020_Interface_x0020_Contract/WriteSymbolListToGUI", ReplyAction="http://TraderHelperBasic.ServiceModel/FXI_x0020_-_x0020_Trader_x0020_Helper_x0020_Server_x0020_Interface_x0020_Contract/WriteSymbolListToGUIResponse")]
    void WriteSymbolListToGUI();
    
    [System.ServiceModel.OperationContractAttribute(Action="http://TraderHelperBasic.ServiceModel/FXI_x0020_-_x0020_Trader_x0020_Helper_x0020_Server_x0020_Interface_x0020_Contract/GetCurrentSymbol", ReplyAction="http://TraderHelperBasic.ServiceModel/FXI_x0020_-_x0020_Trader_x0020_Helper_x0020_Server_x0020_Interface_x0020_Contract/GetCurrentSymbolResponse")]
    string GetCurrentSymbol();
    
    [System.ServiceModel.OperationContractAttribute(Action="http://TraderHelperBasic.ServiceModel/FXI_x0020_-_x0020_Trader_x0020_Helper_x0020_Server_x0020_Interface_x0020_Contract/SetCurrentSymbol", ReplyAction="http://TraderHelperBasic.ServiceModel/FXI_x0020_-_x0020_Trader_x0020_Helper_x0020_Server_x0020_Interface_x0020_Contract/SetCurrentSymbolResponse")]
    void SetCurrentSymbol(string sym);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://TraderHelperBasic.ServiceModel/FXI_x0020_-_x0020_Trader_x0020_Helper_x0020_Server_x0020_Interface_x0020_Contract/UpdateGUI", ReplyAction="http://TraderHelperBasic.ServiceModel/FXI_x0020_-_x0020_Trader_x0020_Helper_x0020_Server_x0020_Interface_x0020_Contract/UpdateGUIResponse")]
    void UpdateGUI();
    
    [System.ServiceModel.OperationContractAttribute(Action="http://TraderHelperBasic.ServiceModel/FXI_x0020_-_x0020_Trader_x0020_Helper_x0020_Server_x0020_Interface_x0020_Contract/fxi_SetDefLotSizeAndInc", ReplyAction="http://TraderHelperBasic.ServiceModel/FXI_x0020_-_x0020_Trader_x0020_Helper_x0020_Server_x0020_Interface_x0020_Contract/fxi_SetDefLotSizeAndIncResponse")]
    void fxi_SetDefLotSizeAndInc(double lotsize, double increment, double minincrement);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://TraderHelperBasic.ServiceModel/FXI_x0020_-_x0020_Trader_x0020_Helper_x0020_Server_x0020_Interface_x0020_Contract/fxi_ReadATRTimeFrame", ReplyAction="http://TraderHelperBasic.ServiceModel/FXI_x0020_-_x0020_Trader_x0020_Helper_x0020_Server_x0020_Interface_x0020_Contract/fxi_ReadATRTimeFrameResponse")]
    int fxi_ReadATRTimeFrame();
    
    [System.ServiceModel.OperationContractAttribute(Action="http://TraderHelperBasic.ServiceModel/FXI_x0020_-_x0020_Trader_x0020_Helper_x0020_Server_x0020_Interface_x0020_Contract/fxi_ReadATRPeriod", ReplyAction="http://TraderHelperBasic.ServiceModel/FXI_x0020_-_x0020_Trader_x0020_Helper_x0020_Server_x0020_Interface_x0020_Contract/fxi_ReadATRPeriodResponse")]
    int fxi_ReadATRPeriod();
    
    [System.ServiceModel.OperationContractAttribute(Action="http://TraderHelperBasic.ServiceModel/FXI_x0020_-_x0020_Trader_x0020_Helper_x0020_Server_x0020_Interface_x0020_Contract/fxi_ReadPlaySoundState", ReplyAction="http://TraderHelperBasic.ServiceModel/FXI_x0020_-_x0020_Trader_x0020_Helper_x0020_Server_x0020_Interface_x0020_Contract/fxi_ReadPlaySoundStateResponse")]
    int fxi_ReadPlaySoundState();
    
    [System.ServiceModel.OperationContractAttribute(Action="http://TraderHelperBasic.ServiceModel/FXI_x0020_-_x0020_Trader_x0020_Helper_x0020_Server_x0020_Interface_x0020_Contract/fxi_ReadMarketOrderAlertsState", ReplyAction="http://TraderHelperBasic.ServiceModel/FXI_x0020_-_x0020_Trader_x0020_Helper_x0020_Server_x0020_Interface_x0020_Contract/fxi_ReadMarketOrderAlertsStateResponse")]
    int fxi_ReadMarketOrderAlertsState();
    
    [System.ServiceModel.OperationContractAttribute(Action="http://TraderHelperBasic.ServiceModel/FXI_x0020_-_x0020_Trader_x0020_Helper_x0020_Server_x0020_Interface_x0020_Contract/fxi_ReadSymbolFile", ReplyAction="http://TraderHelperBasic.ServiceModel/FXI_x0020_-_x0020_Trader_x0020_Helper_x0020_Server_x0020_Interface_x0020_Contract/fxi_ReadSymbolFileResponse")]
    string fxi_ReadSymbolFile();
    
    [System.ServiceModel.OperationContractAttribute(Action="http://TraderHelperBasic.ServiceModel/FXI_x0020_-_x0020_Trader_x0020_Helper_x0020_Server_x0020_Interface_x0020_Contract/fxi_ReadDrawTradeMarkersState", ReplyAction="http://TraderHelperBasic.ServiceModel/FXI_x0020_-_x0020_Trader_x0020_Helper_x0020_Server_x0020_Interface_x0020_Contract/fxi_ReadDrawTradeMarkersStateResponse")]
    int fxi_ReadDrawTradeMarkersState();
    
    [System.ServiceModel.OperationContractAttribute(Action="http://TraderHelperBasic.ServiceModel/FXI_x0020_-_x0020_Trader_x0020_Helper_x0020_Server_x0020_Interface_x0020_Contract/fxi_ReadDrawColor", ReplyAction="http://TraderHelperBasic.ServiceModel/FXI_x0020_-_x0020_Trader_x0020_Helper_x0020_Server_x0020_Interface_x0020_Contract/fxi_ReadDrawColorResponse")]
    uint fxi_ReadDrawColor(int color);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://TraderHelperBasic.ServiceModel/FXI_x0020_-_x0020_Trader_x0020_Helper_x0020_Server_x0020_Interface_x0020_Contract/fxi_SetMT4TimeDate", ReplyAction="http://TraderHelperBasic.ServiceModel/FXI_x0020_-_x0020_Trader_x0020_Helper_x0020_Server_x0020_Interface_x0020_Contract/fxi_SetMT4TimeDateResponse")]
    void fxi_SetMT4TimeDate(string time);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://TraderHelperBasic.ServiceModel/FXI_x0020_-_x0020_Trader_x0020_Helper_x0020_Server_x0020_Interface_x0020_Contract/fxi_GetNewOrderCount", ReplyAction="http://TraderHelperBasic.ServiceModel/FXI_x0020_-_x0020_Trader_x0020_Helper_x0020_Server_x0020_Interface_x0020_Contract/fxi_GetNewOrderCountResponse")]
    int fxi_GetNewOrderCount();
    
    [System.ServiceModel.OperationContractAttribute(Action="http://TraderHelperBasic.ServiceModel/FXI_x0020_-_x0020_Trader_x0020_Helper_x0020_Server_x0020_Interface_x0020_Contract/fxi_GetNewOrder", ReplyAction="http://TraderHelperBasic.ServiceModel/FXI_x0020_-_x0020_Trader_x0020_Helper_x0020_Server_x0020_Interface_x0020_Contract/fxi_GetNewOrderResponse")]
    TraderHelperBasic.MT4_Order fxi_GetNewOrder(int ordernumber);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://TraderHelperBasic.ServiceModel/FXI_x0020_-_x0020_Trader_x0020_Helper_x0020_Server_x0020_Interface_x0020_Contract/fxi_SendOrderComplete", ReplyAction="http://TraderHelperBasic.ServiceModel/FXI_x0020_-_x0020_Trader_x0020_Helper_x0020_Server_x0020_Interface_x0020_Contract/fxi_SendOrderCompleteResponse")]
    void fxi_SendOrderComplete();
    
    [System.ServiceModel.OperationContractAttribute(Action="http://TraderHelperBasic.ServiceModel/FXI_x0020_-_x0020_Trader_x0020_Helper_x0020_Server_x0020_Interface_x0020_Contract/fxi_AddOrderStart", ReplyAction="http://TraderHelperBasic.ServiceModel/FXI_x0020_-_x0020_Trader_x0020_Helper_x0020_Server_x0020_Interface_x0020_Contract/fxi_AddOrderStartResponse")]
    void fxi_AddOrderStart();
    
    [System.ServiceModel.OperationContractAttribute(Action="http://TraderHelperBasic.ServiceModel/FXI_x0020_-_x0020_Trader_x0020_Helper_x0020_Server_x0020_Interface_x0020_Contract/fxi_AddOrder", ReplyAction="http://TraderHelperBasic.ServiceModel/FXI_x0020_-_x0020_Trader_x0020_Helper_x0020_Server_x0020_Interface_x0020_Contract/fxi_AddOrderResponse")]
    void fxi_AddOrder(TraderHelperBasic.MT4Position newpos);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://TraderHelperBasic.ServiceModel/FXI_x0020_-_x0020_Trader_x0020_Helper_x0020_Server_x0020_Interface_x0020_Contract/fxi_GetHistoryCount", ReplyAction="http://TraderHelperBasic.ServiceModel/FXI_x0020_-_x0020_Trader_x0020_Helper_x0020_Server_x0020_Interface_x0020_Contract/fxi_GetHistoryCountResponse")]
    int fxi_GetHistoryCount();
    
    [System.ServiceModel.OperationContractAttribute(Action="http://TraderHelperBasic.ServiceModel/FXI_x0020_-_x0020_Trader_x0020_Helper_x0020_Server_x0020_Interface_x0020_Contract/fxi_AddHistory", ReplyAction="http://TraderHelperBasic.ServiceModel/FXI_x0020_-_x0020_Trader_x0020_Helper_x0020_Server_x0020_Interface_x0020_Contract/fxi_AddHistoryResponse")]
    void fxi_AddHistory(TraderHelperBasic.MT4Position addHist);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://TraderHelperBasic.ServiceModel/FXI_x0020_-_x0020_Trader_x0020_Helper_x0020_Server_x0020_Interface_x0020_Contract/fxi_AddOrderComplete", ReplyAction="http://TraderHelperBasic.ServiceModel/FXI_x0020_-_x0020_Trader_x0020_Helper_x0020_Server_x0020_Interface_x0020_Contract/fxi_AddOrderCompleteResponse")]
    void fxi_AddOrderComplete();
    
    [System.ServiceModel.OperationContractAttribute(Action="http://TraderHelperBasic.ServiceModel/FXI_x0020_-_x0020_Trader_x0020_Helper_x0020_Server_x0020_Interface_x0020_Contract/fxi_GetNumOrderModify", ReplyAction="http://TraderHelperBasic.ServiceModel/FXI_x0020_-_x0020_Trader_x0020_Helper_x0020_Server_x0020_Interface_x0020_Contract/fxi_GetNumOrderModifyResponse")]
    int fxi_GetNumOrderModify();
    
    [System.ServiceModel.OperationContractAttribute(Action="http://TraderHelperBasic.ServiceModel/FXI_x0020_-_x0020_Trader_x0020_Helper_x0020_Server_x0020_Interface_x0020_Contract/fxi_GetModifyPositionTicketNumbers", ReplyAction="http://TraderHelperBasic.ServiceModel/FXI_x0020_-_x0020_Trader_x0020_Helper_x0020_Server_x0020_Interface_x0020_Contract/fxi_GetModifyPositionTicketNumbersResponse")]
    int[] fxi_GetModifyPositionTicketNumbers();
    
    [System.ServiceModel.OperationContractAttribute(Action="http://TraderHelperBasic.ServiceModel/FXI_x0020_-_x0020_Trader_x0020_Helper_x0020_Server_x0020_Interface_x0020_Contract/fxi_GetModifyPosition", ReplyAction="http://TraderHelperBasic.ServiceModel/FXI_x0020_-_x0020_Trader_x0020_Helper_x0020_Server_x0020_Interface_x0020_Contract/fxi_GetModifyPositionResponse")]
    TraderHelperBasic.MT4ModifyPosition fxi_GetModifyPosition(int ticketnumber);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://TraderHelperBasic.ServiceModel/FXI_x0020_-_x0020_Trader_x0020_Helper_x0020_Server_x0020_Interface_x0020_Contract/fxi_ClosePartialOrdersComplete", ReplyAction="http://TraderHelperBasic.ServiceModel/FXI_x0020_-_x0020_Trader_x0020_Helper_x0020_Server_x0020_Interface_x0020_Contract/fxi_ClosePartialOrdersCompleteResponse")]
    void fxi_ClosePartialOrdersComplete();
    
    [System.ServiceModel.OperationContractAttribute(Action="http://TraderHelperBasic.ServiceModel/FXI_x0020_-_x0020_Trader_x0020_Helper_x0020_Server_x0020_Interface_x0020_Contract/fxi_ModifyOrdersComplete", ReplyAction="http://TraderHelperBasic.ServiceModel/FXI_x0020_-_x0020_Trader_x0020_Helper_x0020_Server_x0020_Interface_x0020_Contract/fxi_ModifyOrdersCompleteResponse")]
    void fxi_ModifyOrdersComplete();
    
    [System.ServiceModel.OperationContractAttribute(Action="http://TraderHelperBasic.ServiceModel/FXI_x0020_-_x0020_Trader_x0020_Helper_x0020_Server_x0020_Interface_x0020_Contract/fxi_GetNumCloseOrders", ReplyAction="http://TraderHelperBasic.ServiceModel/FXI_x0020_-_x0020_Trader_x0020_Helper_x0020_Server_x0020_Interface_x0020_Contract/fxi_GetNumCloseOrdersResponse")]
    int fxi_GetNumCloseOrders();
    
    [System.ServiceModel.OperationContractAttribute(Action="http://TraderHelperBasic.ServiceModel/FXI_x0020_-_x0020_Trader_x0020_Helper_x0020_Server_x0020_Interface_x0020_Contract/fxi_GetNumPartialCloseOrders", ReplyAction="http://TraderHelperBasic.ServiceModel/FXI_x0020_-_x0020_Trader_x0020_Helper_x0020_Server_x0020_Interface_x0020_Contract/fxi_GetNumPartialCloseOrdersResponse")]
    int fxi_GetNumPartialCloseOrders();
    
    [System.ServiceModel.OperationContractAttribute(Action="http://TraderHelperBasic.ServiceModel/FXI_x0020_-_x0020_Trader_x0020_Helper_x0020_Server_x0020_Interface_x0020_Contract/fxi_GetOrdersToClose", ReplyAction="http://TraderHelperBasic.ServiceModel/FXI_x0020_-_x0020_Trader_x0020_Helper_x0020_Server_x0020_Interface_x0020_Contract/fxi_GetOrdersToCloseResponse")]
    int[] fxi_GetOrdersToClose();
    
    [System.ServiceModel.OperationContractAttribute(Action="http://TraderHelperBasic.ServiceModel/FXI_x0020_-_x0020_Trader_x0020_Helper_x0020_Server_x0020_Interface_x0020_Contract/fxi_GetPartialOrderToClose", ReplyAction="http://TraderHelperBasic.ServiceModel/FXI_x0020_-_x0020_Trader_x0020_Helper_x0020_Server_x0020_Interface_x0020_Contract/fxi_GetPartialOrderToCloseResponse")]
    TraderHelperBasic.MT4_PartialOrderClose fxi_GetPartialOrderToClose(int index);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://TraderHelperBasic.ServiceModel/FXI_x0020_-_x0020_Trader_x0020_Helper_x0020_Server_x0020_Interface_x0020_Contract/fxi_OrderCloseComplete", ReplyAction="http://TraderHelperBasic.ServiceModel/FXI_x0020_-_x0020_Trader_x0020_Helper_x0020_Server_x0020_Interface_x0020_Contract/fxi_OrderCloseCompleteResponse")]
    void fxi_OrderCloseComplete();
    
    [System.ServiceModel.OperationContractAttribute(Action="http://TraderHelperBasic.ServiceModel/FXI_x0020_-_x0020_Trader_x0020_Helper_x0020_Server_x0020_Interface_x0020_Contract/fxi_GetTrailingStopTicketNumbers", ReplyAction="http://TraderHelperBasic.ServiceModel/FXI_x0020_-_x0020_Trader_x0020_Helper_x0020_Server_x0020_Interface_x0020_Contract/fxi_GetTrailingStopTicketNumbersResponse")]
    int[] fxi_GetTrailingStopTicketNumbers();
    
    [System.ServiceModel.OperationContractAttribute(Action="http://TraderHelperBasic.ServiceModel/FXI_x0020_-_x0020_Trader_x0020_Helper_x0020_Server_x0020_Interface_x0020_Contract/fxi_GetTrailingStop", ReplyAction="http://TraderHelperBasic.ServiceModel/FXI_x0020_-_x0020_Trader_x0020_Helper_x0020_Server_x0020_Interface_x0020_Contract/fxi_GetTrailingStopResponse")]
    TraderHelperBasic.MT4_TrailingStop fxi_GetTrailingStop(int ticketnumber);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://TraderHelperBasic.ServiceModel/FXI_x0020_-_x0020_Trader_x0020_Helper_x0020_Server_x0020_Interface_x0020_Contract/fxi_UpdateTrailingStop", ReplyAction="http://TraderHelperBasic.ServiceModel/FXI_x0020_-_x0020_Trader_x0020_Helper_x0020_Server_x0020_Interface_x0020_Contract/fxi_UpdateTrailingStopResponse")]
    void fxi_UpdateTrailingStop(int magicnumber, int ticketnumber);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://TraderHelperBasic.ServiceModel/FXI_x0020_-_x0020_Trader_x0020_Helper_x0020_Server_x0020_Interface_x0020_Contract/fxi_ExecuteStopLossAndTakeProfitCheck", ReplyAction="http://TraderHelperBasic.ServiceModel/FXI_x0020_-_x0020_Trader_x0020_Helper_x0020_Server_x0020_Interface_x0020_Contract/fxi_ExecuteStopLossAndTakeProfitCheckResponse")]
    int fxi_ExecuteStopLossAndTakeProfitCheck(int usestoponclose);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://TraderHelperBasic.ServiceModel/FXI_x0020_-_x0020_Trader_x0020_Helper_x0020_Server_x0020_Interface_x0020_Contract/fxi_ConfigureRemoteOrder", ReplyAction="http://TraderHelperBasic.ServiceModel/FXI_x0020_-_x0020_Trader_x0020_Helper_x0020_Server_x0020_Interface_x0020_Contract/fxi_ConfigureRemoteOrderResponse")]
    int fxi_ConfigureRemoteOrder(string symbol, int ordertype, double entryprice, double lots);
}

namespace TraderHelperBasic {
    
    
    /// <summary>
    /// Defines the different MT4 Order Modes
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MT4_OrderMode", Namespace="http://schemas.datacontract.org/2004/07/TraderHelperBasic")]
    public enum MT4_OrderMode : int {
        /// <summary>
        /// //OP_ERROR denotes an undefined order mode
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OP_ERROR = 2,
        
        /// <summary>
        /// //OP_PENDING denotes an order as being currently pending status
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OP_PENDING = 1,
        
        /// <summary>
        /// //OP_POSITION denotes an order as being currently held position status
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OP_POSITION = 0,
    }
    
    /// <summary>
    /// Defines the different MT4 Order Types
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MT4_OrderType", Namespace="http://schemas.datacontract.org/2004/07/TraderHelperBasic")]
    public enum MT4_OrderType : int {
        /// <summary>
        /// //OP_ERROR denotes an undefined order type
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OP_ERROR = 6,
        
        /// <summary>
        /// //OP_STOPLOSS denotes an stop loss type
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OP_STOPLOSS = 102,
        
        /// <summary>
        /// //OP_TAKEPROFIT denotes an Take Profit type
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OP_TAKEPROFIT = 101,
        
        /// <summary>
        /// //OP_SELLSTOP denotes an Sell Stop type
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OP_SELLSTOP = 5,
        
        /// <summary>
        /// //OP_BUYSTOP denotes a Buy Stop type
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OP_BUYSTOP = 4,
        
        /// <summary>
        /// //OP_SELLLIMIT denotes a Sell Limit type
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OP_SELLLIMIT = 3,
        
        /// <summary>
        /// //OP_BUYLIMIT denotes a Buy Limit type
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OP_BUYLIMIT = 2,
        
        /// <summary>
        /// //OP_SELL denotes a Sell type
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OP_SELL = 1,
        
        /// <summary>
        /// //OP_BUY denotes a Buy type
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OP_BUY = 0,
    }
    
    /// <summary>
    /// Defines the MT4 Flag to Play a sound for a new Event
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="MT4_PlaySound", Namespace="http://schemas.datacontract.org/2004/07/TraderHelperBasic")]
    public enum MT4_PlaySound : int {
        
        /// <summary>
        /// Refer to the selectable play sound option in the preferences
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        USER = 2,
        
        /// <summary>
        /// menas yes to play sound
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        YES = 1,
        
        /// <summary>
        /// means no don't play any sound
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NO = 0,
    }
}

namespace AlraRa
{
    internal class fxiUserInfo
    {
        public int iUserID = 0;
        public string bUserActive = "True"; //Boolean Type used internally in C++. 0-False   1-True 
        public string strUserStatus = ""; // Active ..or ... ProofPending or ... PaymentPending Hereafter termed user status
        public string strUserName = "";
        public string strPassWord = "";
        public string strLastName = "";
        public string strFirstName = "";
        public string strStreetAddress = "";
        public string strUnitNumber = "";
        public string strCity = "";
        public string strState = "";
        public string strCountry = "";
        public string strZipCode = "";
        public string strEmail = "";
        public string strMACID1 = "";
        public string strMACID2 = "";
        public string strMACID3 = "";
        public string strMACID4 = "";
        public string strPhoneMain = "";
        public string strPhoneMobile = "";
        public System.ValueType dLastLiveTrade;
        public System.ValueType dUserDateCreated;
        public System.ValueType dSubscriptionExpiry;
        public string strBrokerA = "";
        public string strBrokerB = "";
        public string strBrokerC = "";
    };

	internal class fxiAccountInfo
	{
		public int iUserID = 0;
		public int iAccountID = 0;
		public string strAccountName = "";
		public string strAccountType = ""; //Can only be either 'DEMO' or 'LIVE'
		public string strBrokerageName = "";
		public string bIntroducedAccount = "False";
		public string strAccountNumber = "";
		public System.ValueType dLastTradeDate;
		public System.ValueType dAccountCreationDate;
        public string strAccountBalance = ""; //Required for detecting where the trade was removed from account or lost (negative drift)
	};

    // this structure will be used internally
    internal class fxiSoftwareInfo
    {
        public string strSoftwareName = "";
        public string strSoftwareDescription = "";
        public string strVersionNumber = "";
        public string strGUID = "aa3b7d7f-eefa-4317-a4c7-46b4b79e1db2";
        public long ulCRC = 2938247982;
        public System.ValueType dExpirationDate;
        
        // these will handle the scenario associated with being introduced or not 
        public string bRunDemoIntroduced = "True";
        public string bRunDemoNotIntroduced = "True";
        public string bRunLiveIntroduced = "True";
        public string bRunLiveNotIntroduced = "True";

        public int iRunLiveIntroducedDays = 0;
        public int iRunLiveNotIntroducedDays = 0;
        public int iRunDemoIntroducedDays = 0;
        public int iRunDemoNotIntroducedDays = 0;

        public string strRunDemoIntroducedStart = ""; // should never be filled with anything other then dates , note this is where Metatrader typically holds this value
        public string strRunDemoNotIntroducedStart = "";
        public string strRunLiveIntroducedStart = "";
        public string strRunLiveNotIntroducedStart = "";
    };
}
#pragma warning restore 1591
