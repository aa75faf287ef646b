/*
 * Tests in the "TraderHelper" collection share one fixture: a single helper process, one open
 * channel and the library's static state. They drive the library through its exported fxi_
 * functions and check the results either in lines the helper prints or in values written through
 * pointer arguments. Queues and lists filled in one test can still be there in the next, so tests
 * empty them with the matching Complete call or measure counts relative to a starting value.
 * Quote, Position and AddHistory feed market data, open orders and closed trades with mostly fixed
 * arguments, and window.Click plays a user's command in the window.
 */
using System;
using System.Data.SqlClient;
using System.Runtime.InteropServices;
using AlraRa;
using Xunit;
using static Support;

[Collection("TraderHelper")]
public unsafe class TraderHelperTests
{
    /// <summary>
    /// xUnit injects the same fixture instance into every class in the collection.
    /// </summary>
    readonly TraderHelperFixture window;

    public TraderHelperTests(TraderHelperFixture window)
    {
        this.window = window;
    }

    static void Quote(String symbol, double bid, double ask)
    {
        // Only symbol, bid and ask change. The second argument, 0.0012, is what the window prints
        // as the ATR, and bid 1.1 with ask 1.1002 prints as spread 2.
        Assert.Equal(0, Module1.fxi_SymbolInformation(ask, 0.0012, 14, bid, 5, 0, ask + 0.01, 100000, 0.01, bid - 0.01, 0, 0, 0, 0, 0, 0,
            100, 0.01, 0.00001, 0, 2, 0, 0, -1, 0.5, 0, S(symbol), 0.00001, 1, 1765584000, 60, 1));
    }

    static void Position(int ticket, String symbol, int type, double entry, double sl, double tp)
    {
        // Every order has 0.5 lots and the comment "comment", and the entry price fills several
        // other price slots; the window prints the lots as 0.5.
        Module1.fxi_AddOrder(ticket, S(symbol), type, 0.5, entry, sl, tp, entry, 0, 7, S("comment"), 0, 0, entry, entry, 1, 0.00001, 5,
                             1765584000, 1765587600);
    }

    static void AddHistory(int ticket)
    {
        // Every record is the same EURUSD trade, and only the ticket changes. The second time
        // string is what the database entry later carries as its exit date, 02:00.
        Module1.fxi_AddHistory(ticket, S("EURUSD"), 0, 0.5, 1.1002, 1.0988, 1.0990, 1.1100, -7, S("2025.12.13 00:00"), 1765584000,
                               S("2025.12.13 02:00"), 1765591200, 0, -2.5, 5);
    }

    [Fact]
    public void ChannelClosesAndReopens()
    {
        // Set to a nonzero value first, so the later check shows that DestroyClient itself writes
        // 0.
        int error = 1;
        // The sense is inverted: 0 while the channel is open, 1 once the client is destroyed.
        Assert.Equal(0, Module1.fxi_isChannelOpen());
        Assert.Equal("No Error", Marshal.PtrToStringAnsi((IntPtr)Module1.fxi_DestroyClient(&error)));
        Assert.Equal(0, error);
        Assert.Equal(1, Module1.fxi_isChannelOpen());
        // Reopening leaves the channel open for the rest of the collection, and settings can be
        // read again, as the ATR period shows.
        Module1.fxi_ReopenChannel();
        Assert.Equal(0, Module1.fxi_isChannelOpen());
        Assert.Equal(14, Module1.fxi_GetATRPeriod());
    }

    [Fact]
    public void AccountAndSymbolsReachTheWindow()
    {
        int error = 0;
        Assert.Equal(0, Module1.fxi_SetAccountUserName(S("alice")));
        Assert.Equal(0, Module1.fxi_SetAccountInformation(10000.5, S("Demo Broker"), 0, S("USD"), 1, 10100, 9800, 0, 100, 200, S("Alice Smith"),
            12345, 100, S("Demo-Server"), 0, 0, S("MetaQuotes"), S("MT4"), S("/terminal")));
        Assert.Equal(0, Module1.fxi_AddSymbolList(S("EURUSD")));
        Assert.Equal(0, Module1.fxi_AddSymbolList(S("GBPUSD")));
        Assert.Equal(0, Module1.fxi_WriteSymbolListToGUI());
        window.Shows("Symbols: EURUSD GBPUSD");
        Quote("EURUSD", 1.1, 1.1002);
        Assert.Equal(0, Module1.fxi_SetCurrentSymbol(S("EURUSD")));
        Module1.fxi_SendMT4Time(S("2025.12.13 10:00"));

        // The increment codes 0, 1 and 2 show in the window as lot steps of 1, 0.1 and 0.01.
        double[] increments = { 1, 0.1, 0.01 };
        for (int increment = 0; increment < 3; increment++) {
            Module1.fxi_SetDefLotSizeAndInc(0.2, increment, 0.01);
            // Each UpdateGUI sends the whole state again, so all four lines reappear on every
            // pass; Shows removes each line it matches, so a pass cannot be satisfied by an
            // earlier pass's output.
            Assert.Equal("No Error", Marshal.PtrToStringAnsi((IntPtr)Module1.fxi_UpdateGUI(&error)));
            window.Shows("User alice, account 12345 Alice Smith (demo) at Demo Broker Demo-Server");
            window.Shows("Balance 10000.5 USD, equity 10100, free margin 9800, leverage 1:100");
            window.Shows("EURUSD bid 1.1 ask 1.1002 spread 2 ATR 0.0012 (M60)");
            window.Shows("MT4 time 2025.12.13 10:00, lot 0.2 by " + increments[increment] + " (min 0.01)");
        }
        // Checks only the error written by the last UpdateGUI call.
        Assert.Equal(0, error);
    }

    [Fact]
    public void NewOrdersAreReadIntoMT4sValues()
    {
        Assert.Equal(0, Module1.fxi_SendRemoteOrder(S("EURUSD"), 0, 1.1002, 0.5));
        Assert.Equal(0, Module1.fxi_SendRemoteOrder(S("GBPUSD"), 3, 1.28, 0.2));
        // Both queued orders are counted, and indexes 0 and 1 are the valid ones.
        Assert.Equal(2, Module1.fxi_GetNewOrders());

        MqlStr symbol, comment, expiration;
        int cmd, slippage, magic;
        double volume, price, stoploss, takeprofit;
        // Preset to true, so the assertion below shows the read sets both flags to false.
        bool reltp = true, relsl = true;
        // Index 1 is the second order queued, GBPUSD; slippage 3 and the comment are not given by
        // the sender.
        Assert.True(Module1.fxi_OrderReadNew(1, &symbol, &cmd, &volume, &price, &slippage, &stoploss, &takeprofit, &comment, &magic,
                                             &expiration, &reltp, &relsl));
        Assert.Equal("GBPUSD", Marshal.PtrToStringAnsi((IntPtr)symbol.ptr));
        Assert.Equal(3, cmd);
        Assert.Equal(0.2, volume);
        Assert.Equal(1.28, price);
        Assert.Equal(3, slippage);
        Assert.Equal("Trader Helper", Marshal.PtrToStringAnsi((IntPtr)comment.ptr));
        Assert.False(reltp || relsl);
        // Index 2 equals the count, so the read fails.
        Assert.False(Module1.fxi_OrderReadNew(2, &symbol, &cmd, &volume, &price, &slippage, &stoploss, &takeprofit, &comment, &magic,
                                              &expiration, &reltp, &relsl));

        // Empties the queue: the count becomes 0 and even index 0 fails.
        Module1.fxi_SendOrderComplete();
        Assert.Equal(0, Module1.fxi_GetNewOrders());
        Assert.False(Module1.fxi_OrderReadNew(0, &symbol, &cmd, &volume, &price, &slippage, &stoploss, &takeprofit, &comment, &magic,
                                              &expiration, &reltp, &relsl));
    }

    [Fact]
    public void PositionsAndHistoryReachTheWindow()
    {
        int error;
        Module1.fxi_AddOrderStart();
        Position(1001, "EURUSD", 0, 1.1002, 1.099, 1.11);
        Position(1002, "GBPUSD", 1, 1.265, 1.275, 1.26);
        Module1.fxi_AddOrderComplete();
        Module1.fxi_UpdateGUI(&error);
        window.Shows("#1001 OP_BUY 0.5 EURUSD @ 1.1002 SL 1.099 TP 1.11");
        window.Shows("#1002 OP_SELL 0.5 GBPUSD @ 1.265 SL 1.275 TP 1.26");

        // Counted relative to the start, since other tests in the collection also add history.
        int before = Module1.fxi_GetHistoryCount();
        AddHistory(2001);
        AddHistory(2002);
        Assert.Equal(before + 2, Module1.fxi_GetHistoryCount());
    }

    [Fact]
    public void StopLossAndTakeProfitCloseBuysAndSells()
    {
        Module1.fxi_AddOrderStart();
        // EURUSD falls, GBPUSD rises.
        Position(1, "EURUSD", 0, 1.1000, 1.0990, 1.1100);    // buy: stop loss at the bid
        Position(2, "GBPUSD", 0, 1.2600, 1.2500, 1.2690);    // buy: take profit at the bid
        Position(3, "GBPUSD", 1, 1.2600, 1.2700, 1.2500);    // sell: stop loss at the ask
        Position(4, "EURUSD", 1, 1.1100, 1.1200, 1.0992);    // sell: take profit at the ask
        Position(5, "EURUSD", 0, 1.1000, 1.0900, 1.1100);    // buy: neither
        Position(6, "GBPUSD", 3, 1.2800, 1.2700, 1.2600);    // a pending order is not closed
        Module1.fxi_AddOrderComplete();
        Quote("EURUSD", 1.1000, 1.1002);
        Quote("GBPUSD", 1.2650, 1.2652);
        // With the first quotes nothing triggers: for example buy 1 has bid 1.1000, still above
        // its stop loss 1.0990.
        Assert.Equal(0, Module1.fxi_StopLossAndTakeProfitCheck(0));

        Quote("EURUSD", 1.0988, 1.0990);
        Quote("GBPUSD", 1.2698, 1.2700);
        // At the second quotes: buy 1 has bid 1.0988 at or below its stop 1.0990; buy 2 has bid
        // 1.2698 at or above its target 1.2690; sell 3 has ask 1.2700 reaching its stop 1.2700;
        // sell 4 has ask 1.0990 at or below its target 1.0992. Buy 5 and pending order 6 stay
        // open.
        Assert.Equal(4, Module1.fxi_StopLossAndTakeProfitCheck(0));
        Assert.Equal(4, Module1.fxi_GetOrderClose());
        int[] tickets = new int[4];
        fixed (int* t = tickets) {
            Assert.True(Module1.fxi_CloseOrders(t));
        }
        // Tickets come out in the order the positions were added.
        Assert.Equal(new[] { 1, 2, 3, 4 }, tickets);
        // Empties the close list, so the next CloseOrders returns false.
        Module1.fxi_CloseOrdersComplete();
        Assert.Equal(0, Module1.fxi_GetOrderClose());
        fixed (int* t = tickets) {
            Assert.False(Module1.fxi_CloseOrders(t));
        }
    }

    [Fact]
    public void ModifyPartialCloseAndTrailingStop()
    {
        Module1.fxi_AddOrderStart();
        Position(3001, "EURUSD", 0, 1.1000, 1.0950, 1.1100);
        Position(3002, "GBPUSD", 3, 1.2800, 1.2900, 1.2700);
        Module1.fxi_AddOrderComplete();
        // For a pending order the three numbers are stop loss, take profit and then a new price.
        window.Click("modify 3002 1.2950 1.2650 1.2810");
        window.Click("modify 3001 1.0960 1.1120");
        window.Click("modify 9999 1.0 2.0");      // no longer one of MT4's orders
        // The unknown ticket 9999 still counts, which makes three modifications.
        Assert.Equal(3, Module1.fxi_GetOrderModify());

        int[] tickets = new int[3], sound = new int[3];
        double[] price = new double[3], sl = new double[3], tp = new double[3];
        fixed (int* t = tickets, s = sound)
        fixed (double* p = price, l = sl, k = tp) {
            Module1.fxi_OrderModify(t, p, l, k, s);
        }
        // The unknown ticket comes out as ticket 0 with zero prices and sound code 2; the other
        // two get code 1.
        Assert.Equal(new[] { 3001, 3002, 0 }, tickets);
        Assert.Equal(new[] { 0, 1.2810, 0 }, price);      // a position keeps its price, a pending order moves
        Assert.Equal(new[] { 1.0960, 1.2950, 0 }, sl);
        Assert.Equal(new[] { 1.1120, 1.2650, 0 }, tp);
        Assert.Equal(new[] { 1, 1, 2 }, sound);
        Module1.fxi_ModifyOrdersComplete();
        Assert.Equal(0, Module1.fxi_GetOrderModify());

        window.Click("partial 3001 0.2");
        Assert.Equal(1, Module1.fxi_GetNumPartialOrderClose());
        int ticket;
        double volume;
        // Index 0 returns 1 and fills ticket and volume; index 1, past the end, returns 0; a
        // negative index returns -1.
        Assert.Equal(1, Module1.fxi_GetPartialOrderToClose(0, &ticket, &volume));
        Assert.Equal(3001, ticket);
        Assert.Equal(0.2, volume);
        Assert.Equal(0, Module1.fxi_GetPartialOrderToClose(1, &ticket, &volume));
        Assert.Equal(-1, Module1.fxi_GetPartialOrderToClose(-1, &ticket, &volume));
        Module1.fxi_ClosePartialOrdersComplete();
        Assert.Equal(0, Module1.fxi_GetNumPartialOrderClose());

        window.Click("trail 3001 0.0020 0.0010");
        double trigger, trailingstop, stoploss;
        // The third value is the stop loss 3001 was added with, 1.0950.
        Assert.Equal(1, Module1.fxi_GetTrailingStop(3001, &trigger, &trailingstop, &stoploss));
        Assert.Equal(new[] { 0.0020, 0.0010, 1.0950 }, new[] { trigger, trailingstop, stoploss });
        // 3002 has no trailing stop, so the call returns -1.
        Assert.Equal(-1, Module1.fxi_GetTrailingStop(3002, &trigger, &trailingstop, &stoploss));
    }

    [Fact]
    public void SettingsComeFromTheOrderManager()
    {
        // These are the values the helper process reports, not values set by the tests.
        Assert.Equal(60, Module1.fxi_GetATRTimeFrame());
        Assert.Equal(14, Module1.fxi_GetATRPeriod());
        Assert.Equal(1, Module1.fxi_ReadPlaySoundState());
        Assert.Equal(1, Module1.fxi_ReadMarketOrderAlertsState());
        Assert.Equal(0, Module1.fxi_ReadDrawTradeMarkersState());
        // .NET's ARGB blue FF0000FF is MT4's BGR 0xFF0000; green FF00C000 stays 0x00C000.
        Assert.Equal(0xFF0000u, Module1.fxi_ReadDrawColor(0));
        Assert.Equal(0x00C000u, Module1.fxi_ReadDrawColor(2));
    }

    [Fact]
    public void ClosedTradesAreSentAndTheTableEmptied()
    {
        // Emptied first, since AddHistory in other tests also adds to this table.
        FXILibrary.fxiTradeTable.Clear();
        AddHistory(4001);
        fxiTradeInfo trade = (fxiTradeInfo)Assert.Single(FXILibrary.fxiTradeTable);
        Assert.Equal("4001", trade.strTicketNumber);

        SqlCommand command = new SqlCommand();
        String insert = trade.MakeDatabaseEntry(command);
        // The ticket is passed as a parameter, not written into the SQL text.
        Assert.DoesNotContain("4001", insert);
        Assert.Equal("4001", command.Parameters["@TicketNumber"].Value);
        Assert.Equal(new DateTime(2025, 12, 13, 2, 0, 0), command.Parameters["@ExitDate"].Value);

        // Even when the send logs an error, the table is emptied.
        String log = DebugOutput(Module1.fxi_SendTradeHistory);
        Assert.Contains("Trade History) ERROR", log);
        Assert.Empty(FXILibrary.fxiTradeTable);
    }
}
