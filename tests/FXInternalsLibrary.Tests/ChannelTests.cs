/*
 * Tests how the library starts the order-manager process, opens its client channel to it, and
 * answers each call while that channel is closed. The tests read the library's static state, such
 * as FXILibrary.fxiLastErrorMessage and fxiClientProcess, directly. fxi_isChannelOpen answers 0
 * for an open channel and 1 for a closed one.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;
using AlraRa;
using Xunit;
using static Support;

public unsafe class ChannelTests
{
    [Fact]
    public void StartWatchAndStopTheOrderManager()
    {
        int error;
        // With no process started, argument 0 gives -1 while argument 1 gives 1.
        Assert.Equal(-1, Module1.fxi_isProcessLoaded(0));
        Assert.Equal(1, Module1.fxi_isProcessLoaded(1));

        Module1.fxi_StartProcess(S(TraderHelperFixture.Program), S(""));
        // Mono's WaitForInputIdle answers false: a running process is "loading".
        Assert.Equal(0, Module1.fxi_isProcessLoaded(0));
        // The started program needs time to open its endpoint, so the client is retried every 200
        // ms for up to 50 tries, about ten seconds, until it answers "No Error".
        String opened = null;
        for (int i = 0; i < 50 && opened != "No Error"; i++) {
            Thread.Sleep(200);
            opened = Marshal.PtrToStringAnsi((IntPtr)Module1.fxi_CreateClient(&error));
        }
        Assert.Equal("No Error", opened);
        Assert.Equal(0, Module1.fxi_isChannelOpen());
        Module1.fxi_DestroyClient(&error);

        Module1.fxi_StopProcess();
        Assert.Equal(-1, Module1.fxi_isProcessLoaded(0));

        // Once the process is stopped, creating a client fails: the text starts with the call's
        // name, the error is negative, the same text becomes fxiLastErrorMessage, and the channel
        // reads as closed (1).
        String down = Marshal.PtrToStringAnsi((IntPtr)Module1.fxi_CreateClient(&error));
        Assert.StartsWith("fxi_CreateClient - ", down);
        Assert.True(error < 0);
        Assert.Equal(down, FXILibrary.fxiLastErrorMessage);
        Assert.Equal(1, Module1.fxi_isChannelOpen());

        // A process that ends by itself while the channel is closed has exited, not "loading".
        Module1.fxi_StartProcess(S("/bin/true"), S(""));
        // Waiting for /bin/true to end before reading the state makes the -1 describe an exited
        // process rather than depend on timing.
        FXILibrary.fxiClientProcess.WaitForExit();
        Assert.Equal(-1, Module1.fxi_isProcessLoaded(0));
    }

    /// <summary>
    /// Clears the last message first, so the check sees only what this call set. Expected and
    /// actual are compared as boxed objects, so their types must match: hence 0u, false, and null
    /// for void calls wrapped in a lambda.
    /// </summary>
    static void Refused(object expected, Func<object> call, String message)
    {
        FXILibrary.fxiLastErrorMessage = null;
        Assert.Equal(expected, call());
        Assert.Contains(message, FXILibrary.fxiLastErrorMessage);
    }

    [Fact]
    public void EveryCallAnswersItsErrorWithNoChannel()
    {
        // Room for what the calls write: none of them may write when the channel isn't open.
        byte* room = (byte*)Marshal.AllocHGlobal(64);
        int* error = (int*)Marshal.AllocHGlobal(4);
        int* ticket = (int*)room;
        double* value = (double*)room;
        MqlStr* text = (MqlStr*)room;
        bool* flag = (bool*)room;
        // Destroying any client first puts the library in the closed state that every call below
        // must detect.
        Module1.fxi_DestroyClient(error);
        Assert.Equal(1, Module1.fxi_isChannelOpen());

        // fxi_UpdateGUI still returns the text "No Error" but reports the failure through *error,
        // set to -1, and through the message.
        Refused("No Error", () => Marshal.PtrToStringAnsi((IntPtr)Module1.fxi_UpdateGUI(error)), "fxi_UpdateGUI - Channel Not Open");
        Assert.Equal(-1, *error);
        // The message names the server operation fxi_ExecuteStopLossAndTakeProfitCheck, not the
        // exported fxi_StopLossAndTakeProfitCheck.
        Refused(-1, () => Module1.fxi_StopLossAndTakeProfitCheck(0), "fxi_ExecuteStopLossAndTakeProfitCheck - Channel Not Open");
        // For fxi_SetDefLotSizeAndInc and fxi_SendMT4Time only the call-name prefix of the message
        // is checked.
        Refused(null, () => { Module1.fxi_SetDefLotSizeAndInc(0.1, 0, 0.01); return null; }, "fxi_SetDefLotSizeAndInc - ");
        Refused(-1, () => Module1.fxi_SetAccountUserName(S("alice")), "fxi_SetAccountUserName - Channel Not Open");
        Refused(-1, () => Module1.fxi_SetAccountInformation(1, S(""), 0, S(""), 1, 1, 1, 0, 1, 0, S(""), 1, 0, S(""), 0, 0, S(""), S(""), S("")),
                "fxi_SetAccountInformation - Channel Not Open");
        Refused(-1, () => Module1.fxi_AddSymbolList(S("EURUSD")), "fxi_AddSymbolList - Channel Not Open");
        Refused(-1, () => Module1.fxi_WriteSymbolListToGUI(), "fxi_WriteSymbolListToGUI - Channel Not Open");
        Refused(-1, () => Module1.fxi_SymbolInformation(1, 0, 0, 1, 5, 0, 1, 1, 0, 1, 0, 0, 0, 0, 0, 0, 1, 0, 0, 0, 0, 0, 0, 0, 0, 0, S("EURUSD"),
                0, 0, 0, 0, 1), "fxi_SymbolInformation - Channel Not Open");
        Refused(-1, () => Module1.fxi_SetCurrentSymbol(S("EURUSD")), "fxi_SetCurrentSymbol - Channel Not Open");
        Refused(null, () => { Module1.fxi_SendMT4Time(S("2025.12.13 10:00")); return null; }, "fxi_SendMT4Time - ");
        Refused(-1, () => Module1.fxi_GetNewOrders(), "fxi_GetNewOrders - Channel Not Open");
        // Int, double, text and bool outputs all point into the one buffer; the read answers
        // false.
        Refused(false, () => Module1.fxi_OrderReadNew(0, text, ticket, value, value, ticket, value, value, text, ticket, text, flag, flag),
                "fxi_OrderReadNew - Channel Not Open");
        Refused(-1, () => Module1.fxi_SendRemoteOrder(S("EURUSD"), 0, 1.1, 0.1), "fxi_SendRemoteOrder - Channel Not Open");
        Refused(null, () => { Module1.fxi_SendOrderComplete(); return null; }, "fxi_SendOrderComplete - Channel Not Open");
        Refused(null, () => { Module1.fxi_AddOrderStart(); return null; }, "fxi_AddOrderStart - Channel Not Open");
        Refused(null, () => { Module1.fxi_AddOrder(1, S("EURUSD"), 0, 1, 1, 0, 0, 1, 0, 0, S(""), 0, 0, 1, 1, 1, 0, 5, 0, 0); return null; },
                "fxi_AddOrder - Channel Not Open");
        Refused(null, () => { Module1.fxi_AddOrderComplete(); return null; }, "fxi_AddOrderComplete - Channel Not Open");
        Refused(null, () => { Module1.fxi_AddHistory(1, S("EURUSD"), 0, 1, 1, 1, 0, 0, 0, S(""), 0, S(""), 0, 0, 0, 5); return null; },
                "fxi_AddHistory - Channel Not Open");
        // These count queries answer 0 with no channel, while fxi_GetNumPartialOrderClose below
        // answers -1.
        Refused(0, () => Module1.fxi_GetHistoryCount(), "fxi_GetHistoryCount - Channel Not Open");
        Refused(0, () => Module1.fxi_GetOrderModify(), "fxi_GetOrderModify - Channel Not Open");
        Refused(null, () => { Module1.fxi_OrderModify(ticket, value, value, value, ticket); return null; }, "fxi_OrderModify - Channel Not Open");
        Refused(null, () => { Module1.fxi_ModifyOrdersComplete(); return null; }, "fxi_ModifyOrdersComplete - Channel Not Open");
        Refused(0, () => Module1.fxi_GetOrderClose(), "fxi_GetOrderClose - Channel Not Open");
        Refused(false, () => Module1.fxi_CloseOrders(ticket), "fxi_CloseOrders - Channel Not Open");
        Refused(null, () => { Module1.fxi_CloseOrdersComplete(); return null; }, "fxi_CloseOrdersComplete - Channel Not Open");
        Refused(-1, () => Module1.fxi_GetNumPartialOrderClose(), "fxi_GetNumPartialOrderClose - Channel Not Open");
        Refused(-1, () => Module1.fxi_GetPartialOrderToClose(0, ticket, value), "fxi_GetPartialOrderToClose - Channel Not Open");
        Refused(null, () => { Module1.fxi_ClosePartialOrdersComplete(); return null; }, "");
        Refused(-1, () => Module1.fxi_GetTrailingStop(1, value, value, value), "fxi_GetTrailingStop - Channel Not Open");
        Refused(-1, () => Module1.fxi_GetATRTimeFrame(), "fxi_GetATRTimeFrame - Channel Not Open");
        Refused(-1, () => Module1.fxi_GetATRPeriod(), "fxi_GetATRPeriod - Channel Not Open");
        Refused(-1, () => Module1.fxi_ReadPlaySoundState(), "fxi_ReadPlaySoundState - Channel Not Open");
        Refused(-1, () => Module1.fxi_ReadMarketOrderAlertsState(), "fxi_ReadMarketOrderAlertsState - Channel Not Open");
        Refused(-1, () => Module1.fxi_ReadDrawTradeMarkersState(), "fxi_ReadDrawTradeMarkersState - Channel Not Open");
        // fxi_ReadDrawColor returns an unsigned colour, so its refusal is 0u.
        Refused(0u, () => Module1.fxi_ReadDrawColor(0), "fxi_ReadDrawColor - Channel Not Open");
    }
}
