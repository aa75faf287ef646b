/*
 * Holds a closed MT4 trade together with the licence's user and account ids, so that it can be
 * written as a row of fxiTrades. MakeDatabaseEntry fills the caller's SqlCommand with the trade's
 * values and returns the matching INSERT text; the caller sets it as CommandText and executes it.
 * iUserID and iAccountID start at -1 and are written as they stand unless the caller sets them
 * first.
 */
using System;
using System.Data.SqlClient;
using TraderHelperBasic;

namespace AlraRa
{
    /// <summary>
    /// A closed trade of the account, waiting to be sent to the fxiTrades table.
    /// </summary>
    internal class fxiTradeInfo
    {
        /// <summary>
        /// Fixed at construction from the trade's ticket number.
        /// </summary>
        public String strTicketNumber;
        public int iUserID = -1;
        public int iAccountID = -1;
        /// <summary>
        /// The position's fields are read only when MakeDatabaseEntry runs, not when this object is
        /// built.
        /// </summary>
        private MT4Position trade;

        public fxiTradeInfo(MT4Position trade)
        {
            this.trade = trade;
            strTicketNumber = trade.ticketnumber.ToString();
        }

        /// <summary>
        /// Sets the command's parameters to the trade's values and returns the INSERT that uses them.
        /// </summary>
        public String MakeDatabaseEntry(SqlCommand sqlCmd)
        {
            // MT4 times count seconds from this epoch, so 86400 gives one day after it. The
            // result's Kind is Unspecified.
            DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0);

            // Cleared so that one command can be reused for each trade without adding the same
            // parameter names twice.
            sqlCmd.Parameters.Clear();
            sqlCmd.Parameters.AddWithValue("@UserID", iUserID);
            sqlCmd.Parameters.AddWithValue("@AccountID", iAccountID);
            sqlCmd.Parameters.AddWithValue("@TicketNumber", strTicketNumber);
            sqlCmd.Parameters.AddWithValue("@Symbol", trade.symbol);
            sqlCmd.Parameters.AddWithValue("@OrderType", (int)trade.ordertype);
            sqlCmd.Parameters.AddWithValue("@Lots", trade.volume);
            sqlCmd.Parameters.AddWithValue("@EntryPrice", trade.entryprice);
            // The exit price comes from the position's orderprice.
            sqlCmd.Parameters.AddWithValue("@ExitPrice", trade.orderprice);
            sqlCmd.Parameters.AddWithValue("@StopLoss", trade.stoploss);
            sqlCmd.Parameters.AddWithValue("@TakeProfit", trade.takeprofit);
            sqlCmd.Parameters.AddWithValue("@Profit", trade.profit);
            sqlCmd.Parameters.AddWithValue("@Swap", trade.swap);
            sqlCmd.Parameters.AddWithValue("@Commission", trade.commission);
            sqlCmd.Parameters.AddWithValue("@EnterDate", epoch.AddSeconds(trade.l_timeentered));
            sqlCmd.Parameters.AddWithValue("@ExitDate", epoch.AddSeconds(trade.l_timeexited));

            // Every @name in this text must match a parameter added above.
            return ("INSERT INTO fxiTrades (iUserID, iAccountID, strTicketNumber, strSymbol, iOrderType, dLots, dEntryPrice," +
                    " dExitPrice, dStopLoss, dTakeProfit, dProfit, dSwap, dCommission, dEnterDate, dExitDate)" +
                    " VALUES (@UserID, @AccountID, @TicketNumber, @Symbol, @OrderType, @Lots, @EntryPrice," +
                    " @ExitPrice, @StopLoss, @TakeProfit, @Profit, @Swap, @Commission, @EnterDate, @ExitDate)");
        }
    }
}
