/*
 * Forwards each contract operation unchanged to the channel ClientBase creates for the endpoint
 * chosen in the constructor. The client holds no state of its own: each method makes one call on
 * the channel and blocks until it returns. Arguments are serialized to the server and results
 * deserialized from its reply, so returned objects and arrays are new instances. Transport and
 * server errors reach the caller unchanged. Warning 1591, for public members without XML
 * documentation, is off for this class.
 */
#pragma warning disable 1591

/// <summary>
/// WCF client of the Trader Helper server: every call goes over the channel to the server.
/// </summary>
public class FXITraderHelperServerInterfaceContractClient : System.ServiceModel.ClientBase<FXITraderHelperServerInterfaceContract>, FXITraderHelperServerInterfaceContract {

    /// <summary>
    /// With no arguments, ClientBase takes the contract's endpoint from the application's
    /// configuration.
    /// </summary>
    public FXITraderHelperServerInterfaceContractClient() {
    }

    /// <summary>
    /// Uses the named endpoint configuration but sends to remoteAddress instead of the address it
    /// configures.
    /// </summary>
    public FXITraderHelperServerInterfaceContractClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
            base(endpointConfigurationName, remoteAddress) {
    }

    public void SetAccountUserName(string username) {
        base.Channel.SetAccountUserName(username);
    }

    /// <summary>
    /// The 19 arguments are in alphabetical order of their names, not grouped by meaning. Several
    /// neighbours share a type (credit and currency differ, but margin, freemargin and profit are
    /// all double), so a swap still compiles and must be checked by eye against the contract.
    /// </summary>
    public void SetAccountInformation(double balance, string company, double credit, string currency, bool demo, double equity, double freemargin, double freemarginmode, int leverage, double margin, string name, int number, double profit, string server, int stopoutlevel, int stopoutmode, string terminalcompany, string terminalname, string terminalpath) {
        base.Channel.SetAccountInformation(balance, company, credit, currency, demo, equity, freemargin, freemarginmode, leverage, margin, name, number, profit, server, stopoutlevel, stopoutmode, terminalcompany, terminalname, terminalpath);
    }

    public void AddSymbolList(string symbol) {
        base.Channel.AddSymbolList(symbol);
    }

    public void AddSymbolInformation(double ask, double atr, int atrper, double bid, double digits, double expiration, double high, double lotsize, double lotstep, double low, double margin_freeze, double margin_hedge, double margin_initial, double margin_maintain, double margin_require, double margincalcmode, double maxlot, double minlot, double point, double profitcalcmode, double spread, double starting, double stoplevel, double swaplong, double swapshort, double swaptype, string symbol, double ticksize, double tickvalue, double time, int timeframe, double tradeallowed) {
        // All 32 values go by position: 29 are double, atrper and timeframe are int and symbol is
        // string. They are also in alphabetical order, so inserting a field means finding its
        // sorted place in both the contract and the caller.
        base.Channel.AddSymbolInformation(ask, atr, atrper, bid, digits, expiration, high, lotsize, lotstep, low, margin_freeze, margin_hedge, margin_initial, margin_maintain, margin_require, margincalcmode, maxlot, minlot, point, profitcalcmode, spread, starting, stoplevel, swaplong, swapshort, swaptype, symbol, ticksize, tickvalue, time, timeframe, tradeallowed);
    }

    public void WriteSymbolListToGUI() {
        base.Channel.WriteSymbolListToGUI();
    }

    /// <summary>
    /// The symbol is whatever the server returns; this client neither caches nor checks it.
    /// </summary>
    public string GetCurrentSymbol() {
        return base.Channel.GetCurrentSymbol();
    }

    public void SetCurrentSymbol(string sym) {
        base.Channel.SetCurrentSymbol(sym);
    }

    public void UpdateGUI() {
        base.Channel.UpdateGUI();
    }

    public void fxi_SetDefLotSizeAndInc(double lotsize, double increment, double minincrement) {
        base.Channel.fxi_SetDefLotSizeAndInc(lotsize, increment, minincrement);
    }

    /// <summary>
    /// These Read methods return the server's integers as they are, with no default on this side
    /// when a call fails; the exception reaches the caller instead.
    /// </summary>
    public int fxi_ReadATRTimeFrame() {
        return base.Channel.fxi_ReadATRTimeFrame();
    }

    public int fxi_ReadATRPeriod() {
        return base.Channel.fxi_ReadATRPeriod();
    }

    public int fxi_ReadPlaySoundState() {
        return base.Channel.fxi_ReadPlaySoundState();
    }

    public int fxi_ReadMarketOrderAlertsState() {
        return base.Channel.fxi_ReadMarketOrderAlertsState();
    }

    public string fxi_ReadSymbolFile() {
        return base.Channel.fxi_ReadSymbolFile();
    }

    public int fxi_ReadDrawTradeMarkersState() {
        return base.Channel.fxi_ReadDrawTradeMarkersState();
    }

    /// <summary>
    /// An int goes in and a uint comes back; this client gives neither value a meaning.
    /// </summary>
    public uint fxi_ReadDrawColor(int color) {
        return base.Channel.fxi_ReadDrawColor(color);
    }

    public void fxi_SetMT4TimeDate(string time) {
        base.Channel.fxi_SetMT4TimeDate(time);
    }

    public int fxi_GetNewOrderCount() {
        return base.Channel.fxi_GetNewOrderCount();
    }

    /// <summary>
    /// Each call returns a newly deserialized order, so changing it doesn't affect the server's
    /// copy.
    /// </summary>
    public TraderHelperBasic.MT4_Order fxi_GetNewOrder(int ordernumber) {
        return base.Channel.fxi_GetNewOrder(ordernumber);
    }

    public void fxi_SendOrderComplete() {
        base.Channel.fxi_SendOrderComplete();
    }

    /// <summary>
    /// Start, each AddOrder and Complete are separate calls. Any pairing between them is kept by
    /// the server, not by this client.
    /// </summary>
    public void fxi_AddOrderStart() {
        base.Channel.fxi_AddOrderStart();
    }

    public void fxi_AddOrder(TraderHelperBasic.MT4Position newpos) {
        base.Channel.fxi_AddOrder(newpos);
    }

    public int fxi_GetHistoryCount() {
        return base.Channel.fxi_GetHistoryCount();
    }

    public void fxi_AddHistory(TraderHelperBasic.MT4Position addHist) {
        base.Channel.fxi_AddHistory(addHist);
    }

    public void fxi_AddOrderComplete() {
        base.Channel.fxi_AddOrderComplete();
    }

    public int fxi_GetNumOrderModify() {
        return base.Channel.fxi_GetNumOrderModify();
    }

    /// <summary>
    /// The array comes from one call, and each later fxi_GetModifyPosition is another round trip,
    /// so the server's lists may change in between.
    /// </summary>
    public int[] fxi_GetModifyPositionTicketNumbers() {
        return base.Channel.fxi_GetModifyPositionTicketNumbers();
    }

    public TraderHelperBasic.MT4ModifyPosition fxi_GetModifyPosition(int ticketnumber) {
        return base.Channel.fxi_GetModifyPosition(ticketnumber);
    }

    public void fxi_ClosePartialOrdersComplete() {
        base.Channel.fxi_ClosePartialOrdersComplete();
    }

    public void fxi_ModifyOrdersComplete() {
        base.Channel.fxi_ModifyOrdersComplete();
    }

    public int fxi_GetNumCloseOrders() {
        return base.Channel.fxi_GetNumCloseOrders();
    }

    public int fxi_GetNumPartialCloseOrders() {
        return base.Channel.fxi_GetNumPartialCloseOrders();
    }

    /// <summary>
    /// The same holds for closes: the array and each partial close fetched by index are read in
    /// separate calls.
    /// </summary>
    public int[] fxi_GetOrdersToClose() {
        return base.Channel.fxi_GetOrdersToClose();
    }

    public TraderHelperBasic.MT4_PartialOrderClose fxi_GetPartialOrderToClose(int index) {
        return base.Channel.fxi_GetPartialOrderToClose(index);
    }

    public void fxi_OrderCloseComplete() {
        base.Channel.fxi_OrderCloseComplete();
    }

    public int[] fxi_GetTrailingStopTicketNumbers() {
        return base.Channel.fxi_GetTrailingStopTicketNumbers();
    }

    public TraderHelperBasic.MT4_TrailingStop fxi_GetTrailingStop(int ticketnumber) {
        return base.Channel.fxi_GetTrailingStop(ticketnumber);
    }

    /// <summary>
    /// Both ints are passed in this order: magic number first, ticket second.
    /// </summary>
    public void fxi_UpdateTrailingStop(int magicnumber, int ticketnumber) {
        base.Channel.fxi_UpdateTrailingStop(magicnumber, ticketnumber);
    }

    /// <summary>
    /// The int argument and the int result are passed through as they are.
    /// </summary>
    public int fxi_ExecuteStopLossAndTakeProfitCheck(int usestoponclose) {
        return base.Channel.fxi_ExecuteStopLossAndTakeProfitCheck(usestoponclose);
    }

    /// <summary>
    /// The order's values go over as four separate arguments, and the server's int reply is
    /// returned unchanged.
    /// </summary>
    public int fxi_ConfigureRemoteOrder(string symbol, int ordertype, double entryprice, double lots) {
        return base.Channel.fxi_ConfigureRemoteOrder(symbol, ordertype, entryprice, lots);
    }
}
#pragma warning restore 1591
