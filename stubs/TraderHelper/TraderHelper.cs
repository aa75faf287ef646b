// Stand-in for "Trader Helper.exe", the order-manager program that the library starts and drives over
// WCF. It serves the whole FXITraderHelperServerInterfaceContract on in-memory state. Its console stands
// in for its window: it prints what the window would show, and it takes as typed commands what a user
// would click. Commands come from the file named as its argument (a plain file that it follows, a FIFO,
// or /dev/stdin), one a line:
//   modify TICKET STOPLOSS TAKEPROFIT [ENTRYPRICE]    close TICKET
//   partial TICKET VOLUME                             trail TICKET TRIGGER STOPLEVEL
// With no argument it reads no commands: started by the library it shares its host's standard input.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Threading;

namespace TraderHelperBasic
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class TraderHelperServer : FXITraderHelperServerInterfaceContract
    {
        class SymbolInfo { public double bid, ask, digits, point, spread, atr, time; public int timeframe; }

        readonly object state = new object();
        String userName = "", accountName = "", company = "", currency = "", server = "", currentSymbol = "", mt4Time = "";
        int accountNumber, leverage;
        bool demo;
        double balance, equity, freeMargin, lotSize, lotIncrement, minLotSize;
        readonly List<String> symbols = new List<String>();
        readonly Dictionary<String, SymbolInfo> symbolInfo = new Dictionary<String, SymbolInfo>();
        readonly List<MT4_Order> newOrders = new List<MT4_Order>();
        List<MT4Position> positions = new List<MT4Position>();
        List<MT4Position> incoming = new List<MT4Position>();
        readonly List<MT4Position> history = new List<MT4Position>();
        readonly List<int> toClose = new List<int>();
        readonly SortedDictionary<int, MT4ModifyPosition> toModify = new SortedDictionary<int, MT4ModifyPosition>();
        readonly List<MT4_PartialOrderClose> toPartialClose = new List<MT4_PartialOrderClose>();
        readonly SortedDictionary<int, MT4_TrailingStop> trailingStops = new SortedDictionary<int, MT4_TrailingStop>();

        static int Setting(String key)
        {
            return int.Parse(ConfigurationManager.AppSettings[key]);
        }

        public void SetAccountUserName(string username) { lock (state) userName = username; }

        public void SetAccountInformation(double balance, string company, double credit, string currency, bool demo, double equity, double freemargin, double freemarginmode, int leverage, double margin, string name, int number, double profit, string server, int stopoutlevel, int stopoutmode, string terminalcompany, string terminalname, string terminalpath)
        {
            lock (state) {
                this.balance = balance; this.company = company; this.currency = currency; this.demo = demo; this.equity = equity;
                freeMargin = freemargin; this.leverage = leverage; accountName = name; accountNumber = number; this.server = server;
            }
        }

        public void AddSymbolList(string symbol)
        {
            lock (state) if (!symbols.Contains(symbol)) symbols.Add(symbol);
        }

        public void AddSymbolInformation(double ask, double atr, int atrper, double bid, double digits, double expiration, double high, double lotsize, double lotstep, double low, double margin_freeze, double margin_hedge, double margin_initial, double margin_maintain, double margin_require, double margincalcmode, double maxlot, double minlot, double point, double profitcalcmode, double spread, double starting, double stoplevel, double swaplong, double swapshort, double swaptype, string symbol, double ticksize, double tickvalue, double time, int timeframe, double tradeallowed)
        {
            lock (state) symbolInfo[symbol] = new SymbolInfo { bid = bid, ask = ask, digits = digits, point = point, spread = spread, atr = atr, time = time, timeframe = timeframe };
        }

        public void WriteSymbolListToGUI()
        {
            lock (state) Console.WriteLine("[THB] Symbols: " + String.Join(" ", symbols));
        }

        public string GetCurrentSymbol() { lock (state) return currentSymbol; }

        public void SetCurrentSymbol(string sym) { lock (state) currentSymbol = sym; }

        public void UpdateGUI()
        {
            lock (state) {
                Console.WriteLine("[THB] User " + userName + ", account " + accountNumber + " " + accountName + " (" + (demo ? "demo" : "real") + ") at " + company + " " + server);
                Console.WriteLine("[THB] Balance " + balance + " " + currency + ", equity " + equity + ", free margin " + freeMargin + ", leverage 1:" + leverage);
                SymbolInfo info;
                if (symbolInfo.TryGetValue(currentSymbol, out info)) {
                    Console.WriteLine("[THB] " + currentSymbol + " bid " + info.bid + " ask " + info.ask + " spread " + info.spread + " ATR " + info.atr + " (M" + info.timeframe + ")");
                } else {
                    Console.WriteLine("[THB] " + currentSymbol + " (no information)");
                }
                Console.WriteLine("[THB] MT4 time " + mt4Time + ", lot " + lotSize + " by " + lotIncrement + " (min " + minLotSize + ")");
                foreach (MT4Position p in positions) {
                    Console.WriteLine("[THB] #" + p.ticketnumber + " " + p.ordertype + " " + p.volume + " " + p.symbol + " @ " + p.entryprice + " SL " + p.stoploss + " TP " + p.takeprofit + " profit " + p.profit);
                }
                Console.WriteLine("[THB] " + newOrders.Count + " new orders, " + history.Count + " closed trades");
            }
        }

        public void fxi_SetDefLotSizeAndInc(double lotsize, double increment, double minincrement)
        {
            lock (state) { lotSize = lotsize; lotIncrement = increment; minLotSize = minincrement; }
        }

        public int fxi_ReadATRTimeFrame() { return Setting("ATRTimeFrame"); }
        public int fxi_ReadATRPeriod() { return Setting("ATRPeriod"); }
        public int fxi_ReadPlaySoundState() { return Setting("PlaySound"); }
        public int fxi_ReadMarketOrderAlertsState() { return Setting("MarketOrderAlerts"); }
        public int fxi_ReadDrawTradeMarkersState() { return Setting("DrawTradeMarkers"); }

        public string fxi_ReadSymbolFile() { lock (state) return String.Join("\n", symbols); }

        public uint fxi_ReadDrawColor(int color)
        {
            return uint.Parse(ConfigurationManager.AppSettings["DrawColor" + color], NumberStyles.HexNumber);
        }

        public void fxi_SetMT4TimeDate(string time) { lock (state) mt4Time = time; }

        public int fxi_GetNewOrderCount() { lock (state) return newOrders.Count; }

        public MT4_Order fxi_GetNewOrder(int ordernumber)
        {
            lock (state) return ordernumber >= 0 && ordernumber < newOrders.Count ? newOrders[ordernumber] : null;
        }

        public void fxi_SendOrderComplete() { lock (state) newOrders.Clear(); }

        public void fxi_AddOrderStart() { lock (state) incoming = new List<MT4Position>(); }

        public void fxi_AddOrder(MT4Position newpos) { lock (state) incoming.Add(newpos); }

        public void fxi_AddOrderComplete() { lock (state) positions = incoming; }

        public int fxi_GetHistoryCount() { lock (state) return history.Count; }

        public void fxi_AddHistory(MT4Position addHist)
        {
            lock (state) {
                history.RemoveAll(h => h.ticketnumber == addHist.ticketnumber);
                history.Add(addHist);
            }
        }

        public int fxi_GetNumOrderModify() { lock (state) return toModify.Count; }

        public int[] fxi_GetModifyPositionTicketNumbers() { lock (state) return toModify.Keys.ToArray(); }

        // Null for a ticket that MT4 no longer reports among its orders.
        public MT4ModifyPosition fxi_GetModifyPosition(int ticketnumber)
        {
            lock (state) return positions.Any(p => p.ticketnumber == ticketnumber) ? toModify[ticketnumber] : null;
        }

        public void fxi_ModifyOrdersComplete() { lock (state) toModify.Clear(); }

        public int fxi_GetNumCloseOrders() { lock (state) return toClose.Count; }

        public int fxi_GetNumPartialCloseOrders() { lock (state) return toPartialClose.Count; }

        public int[] fxi_GetOrdersToClose() { lock (state) return toClose.ToArray(); }

        public MT4_PartialOrderClose fxi_GetPartialOrderToClose(int index)
        {
            lock (state) return index < toPartialClose.Count ? toPartialClose[index] : new MT4_PartialOrderClose();
        }

        public void fxi_ClosePartialOrdersComplete() { lock (state) toPartialClose.Clear(); }

        public void fxi_OrderCloseComplete() { lock (state) toClose.Clear(); }

        public int[] fxi_GetTrailingStopTicketNumbers() { lock (state) return trailingStops.Keys.ToArray(); }

        public MT4_TrailingStop fxi_GetTrailingStop(int ticketnumber)
        {
            MT4_TrailingStop stop;
            lock (state) return trailingStops.TryGetValue(ticketnumber, out stop) ? stop : null;
        }

        // MT4 reports that it moved the stop of that order.
        public void fxi_UpdateTrailingStop(int magicnumber, int ticketnumber)
        {
            MT4_TrailingStop stop;
            lock (state) {
                if (trailingStops.TryGetValue(ticketnumber, out stop)) {
                    stop.magicnumber = magicnumber;
                    stop.triggerhit = true;
                }
            }
        }

        // A buy closes at the bid, a sell at the ask.
        public int fxi_ExecuteStopLossAndTakeProfitCheck(int usestoponclose)
        {
            lock (state) {
                foreach (MT4Position p in positions) {
                    SymbolInfo info;
                    if (!symbolInfo.TryGetValue(p.symbol, out info) || toClose.Contains(p.ticketnumber)) {
                        continue;
                    }
                    bool reached = false;
                    if (p.ordertype == MT4_OrderType.OP_BUY) {
                        reached = (p.stoploss > 0 && info.bid <= p.stoploss) || (p.takeprofit > 0 && info.bid >= p.takeprofit);
                    } else if (p.ordertype == MT4_OrderType.OP_SELL) {
                        reached = (p.stoploss > 0 && info.ask >= p.stoploss) || (p.takeprofit > 0 && info.ask <= p.takeprofit);
                    }
                    if (reached) {
                        Console.WriteLine("[THB] #" + p.ticketnumber + " reached its stop loss or take profit: closing");
                        toClose.Add(p.ticketnumber);
                    }
                }
                return toClose.Count;
            }
        }

        public int fxi_ConfigureRemoteOrder(string symbol, int ordertype, double entryprice, double lots)
        {
            MT4_Order order = new MT4_Order();
            order.symbol = symbol;
            order.ordertype = (MT4_OrderType)ordertype;
            order.ordermode = ordertype <= 1 ? MT4_OrderMode.OP_POSITION : MT4_OrderMode.OP_PENDING;
            order.price = entryprice;
            order.volume = lots;
            order.slippage = Setting("Slippage");
            order.comment = "Trader Helper";
            order.expirationdate = "";
            order.description = order.ordertype + " " + lots + " " + symbol + " @ " + entryprice;
            lock (state) {
                order.index = newOrders.Count;
                newOrders.Add(order);
            }
            Console.WriteLine("[THB] New order: " + order.description);
            return 0;
        }

        // What a user clicks in the window.
        public void Command(String line)
        {
            String[] w = line.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0) {
                return;
            }
            Func<int, double> number = i => double.Parse(w[i], CultureInfo.InvariantCulture);
            int ticket = w.Length > 1 ? int.Parse(w[1]) : 0;
            lock (state) {
                MT4Position position = positions.FirstOrDefault(p => p.ticketnumber == ticket);
                switch (w[0]) {
                    case "modify":
                        toModify[ticket] = new MT4ModifyPosition {
                            ticketnumber = ticket, stoploss = number(2), takeprofit = number(3), entryprice = w.Length > 4 ? number(4) : 0,
                            ordermode = position != null ? position.ordermode : MT4_OrderMode.OP_POSITION, playsound = MT4_PlaySound.YES };
                        break;
                    case "close":
                        if (!toClose.Contains(ticket)) toClose.Add(ticket);
                        break;
                    case "partial":
                        toPartialClose.Add(new MT4_PartialOrderClose { ticketnumber = ticket, volume = number(2) });
                        break;
                    case "trail":
                        trailingStops[ticket] = new MT4_TrailingStop {
                            ticketnumber = ticket, trigger = number(2), stoplevel = number(3),
                            cur_stoploss = position != null ? position.stoploss : 0, type = position != null ? position.ordertype : MT4_OrderType.OP_ERROR };
                        break;
                    default:
                        Console.WriteLine("[THB] Unknown command: " + line);
                        return;
                }
            }
            Console.WriteLine("[THB] " + line);
        }

        public static void Main(String[] args)
        {
            String address = "net.tcp://localhost:" + Setting("THB_PortNumber") + "/FXI-TraderHelperBasic/Service/" + ConfigurationManager.AppSettings["THB_ServerName"];
            TraderHelperServer server = new TraderHelperServer();
            ServiceHost host = new ServiceHost(server);
            host.AddServiceEndpoint(typeof(FXITraderHelperServerInterfaceContract), new NetTcpBinding(SecurityMode.None), address);
            host.Open();
            Console.WriteLine("[THB] Trader Helper listening at " + address);

            if (args.Length == 0) {
                Thread.Sleep(Timeout.Infinite);
            }
            // Follows the command file as it grows.
            using (StreamReader commands = new StreamReader(new FileStream(args[0], FileMode.OpenOrCreate, FileAccess.Read, FileShare.ReadWrite))) {
                while (true) {
                    String line = commands.ReadLine();
                    if (line == null) {
                        Thread.Sleep(200);
                    } else {
                        try {
                            server.Command(line);
                        } catch (Exception e) {
                            Console.WriteLine("[THB] " + line + ": " + e.Message);
                        }
                    }
                }
            }
        }
    }
}
