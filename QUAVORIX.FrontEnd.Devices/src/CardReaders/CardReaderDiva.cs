/*
 * Drives a card reader through the native udcs32 library, sending text commands and splitting its
 * comma-separated answers. The constructor initialises the library on the configured port, sends a
 * first command and creates a PollTimer whose callback, PollReader, checks for a card and reads
 * its id. Unless read-only, it also reads balance and price-level fields, then raises CardEvent
 * once per new card and once with null on removal. lastCardNumber is shared by polling, Eject and
 * CardWrite. CardWrite and Eject stop the timer before sending their own commands and restart it
 * afterwards.
 */
using System;
using System.Text;
using QUAVORIX.Core.Debug;
using QUAVORIX.Utilities;
using System.Runtime.InteropServices;
using QUAVORIX.FrontEnd.IO.Ports;
using QUAVORIX.FrontEnd.Devices.Interfaces;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;

namespace QUAVORIX.FrontEnd.Devices.CardReaders
{
    public class CardReaderDiva : ICardReader
    {
        /// <summary>
        /// Selects which field of the "103" answer becomes CardPricelevelCode: PriceList takes the
        /// third field and Category the fourth.
        /// </summary>
        private enum PricelevelField { PriceList, Category };

        [DllImport("udcs32.dll", CharSet = CharSet.Ansi)]
        private static extern Int16 UDCS_Init(string s);

        [DllImport("udcs32.dll", CharSet = CharSet.Ansi)]
        private static extern Int16 UDCS_Action(string action, StringBuilder answer, int anwerLen);

        [DllImport("udcs32.dll", CharSet = CharSet.Ansi)]
        private static extern int UDCS_CleanUp(string s);

        private PollTimer timer = null;
        /// <summary>
        /// Id of the card last reported as present. Null means none has been reported, so the next
        /// successful poll raises an event. Eject and card removal reset it to null.
        /// </summary>
        private string lastCardNumber = null;
        private int index = 0;
        private const Int16 UDCS32_OK = 0;
        private const Int16 UDCS32_WRITE_FAILED = 200;
        /// <summary>
        /// The presence command "1" returns this code when no card is in the reader, and PollReader
        /// treats it as removal.
        /// </summary>
        private const Int16 UDCS32_ABSENT = 90;

        private readonly PricelevelField pricelevelField;
        private readonly bool readOnly;

        public event CardReaderEvent CardEvent;

        public int Index
        {
            get { return index; }
            set { index = value; }
        }

        public CardReaderDiva(IniValue param)
        {
            // Pricelevel defaults to PriceList and is matched case-insensitively. Any other value
            // aborts construction.
            string pricelevelParam = param.ValueOf("Pricelevel", "PriceList");
            switch (pricelevelParam.ToUpper())
            {
                case "PRICELIST":
                    this.pricelevelField = PricelevelField.PriceList;
                    break;
                case "CATEGORY":
                    this.pricelevelField = PricelevelField.Category;
                    break;
                default:
                    throw new ArgumentException("Invalid pricelevel field " + pricelevelParam);
            }

            // Only the text YES, in any letter case, enables read-only mode; a missing key counts
            // as NO.
            readOnly = param.ValueOf("Readonly", "NO").ToUpper() == "YES";

            string s = param.ValueOf("Port", null);
            if (s == null)
                throw new ArgumentException("Port not specified");
            // The configured port value P is placed third in a fixed init string, giving
            // "0,Init,P,9600,60,30,0,10,0,0".
            s = "0,Init," + s + ",9600,60,30,0,10,0,0";
            int rc = UDCS_Init(s);
            Trace.Trc("DIVA: UDCS32_Init({0}), rc={1}", s, rc);
            // A non-zero init code aborts construction before the timer exists, so no polling ever
            // starts. The return code and answer of the "901" command are ignored.
            if (rc == UDCS32_OK)
            {
                Action("901", out _);
            }
            else
                throw new Exception(string.Format("Error {0} while opening reader", rc));

            timer = new PollTimer(PollReader, this, "Card reader Diva", 1000, 100);

            Trace.Log("DIVA reader created on port " + s);
        }

        ~CardReaderDiva()
        {
            Close();
        }

        /// <summary>
        /// Library cleanup runs only while the timer exists. Because timer is then set to null, a
        /// second Close, such as the finalizer after an explicit Close, does nothing.
        /// </summary>
        public void Close()
        {
            if (timer != null)
            {
                timer.Dispose();
                UDCS_CleanUp("0");
            }
            timer = null;
        }

        public void Enable()
        {
            if (timer != null)
                timer.Start();
        }

        public void Disable()
        {
            if (timer != null)
                timer.Stop();
        }


        /// <summary>
        /// Every reader exchange passes through here. The command is sent with a 300-character
        /// answer buffer and the reply is split on commas, so an empty reply yields one empty
        /// string. Callers index fields by position, such as answer[2] for the card id.
        /// </summary>
        private Int16 Action(string command, out string[] answer)
        {
            if (command != "1")
                Trace.Trc("DIVA<-'{0}'", command);

            StringBuilder buffer = new StringBuilder(300);
            Int16 rc = UDCS_Action(command, buffer, 300);

            // This skips only the idle case of a poll that finds no card. Other poll results and
            // every other command are still traced.
            if (command != "1" || rc != UDCS32_ABSENT) // OK or timeout
                Trace.Trc("DIVA->rc={0} '{1}'", rc, buffer);

            answer = buffer.ToString().Split(new char[] { ',' });
            return rc;
        }

        /// <summary>
        /// Clearing lastCardNumber before sending "2" means a card still detected on the next poll
        /// is reported again as new. If Stop(true) returns false, no command is sent, but the
        /// finally block still restarts the timer. The method returns true on every path.
        /// </summary>
        public bool Eject()
        {
            if (lastCardNumber != null)
            {
                lastCardNumber = null;
                try
                {
                    if (!timer.Stop(true))
                        return true;

                    Action("2", out _);
                }
                finally
                {
                    timer.Start();
                }
            }
            return true;
        }

        public void CardWrite(CardInfo info)
        {
            // Recording the state first lets the finally block restart polling only if it was
            // running when the write began.
            bool wasActive = timer.Active;
            try
            {
                info.WriteContinueResult = CardInfo.WriteContinue.Choose;
                // Each early failure sets GenericWriteError and returns. WriteContinueResult stays
                // Choose in every outcome of this method.
                if (!timer.Stop())
                {
                    info.WriteCardResult = CardInfo.WriteResult.GenericWriteError;
                    return;
                }

                if (this.lastCardNumber == null)
                {
                    info.WriteCardResult = CardInfo.WriteResult.GenericWriteError;
                    return;
                }

                Int16 rc = Action("101", out var answer);
                if (rc != UDCS32_OK)
                {
                    info.WriteCardResult = CardInfo.WriteResult.GenericWriteError;
                    return;
                }

                // The third field of the "101" answer is the card id, as in PollReader. A mismatch
                // reports CardIsDifferent and sends the same "2" command Eject uses.
                if (answer[2] != info.CardID)
                {
                    info.WriteCardResult = CardInfo.WriteResult.CardIsDifferent;
                    Action("2", out _);
                    return;
                }

                // The balance is sent as integer hundredths, so 12.34 becomes "202,Write,1234".
                // Convert.ToInt32 rounds ties to even, so 0.125 gives 12.
                var cmd = string.Format("202,Write,{0}", Convert.ToInt32(info.NewBalance * 100));
                rc = Action(cmd, out answer);
                switch (rc)
                {
                    case UDCS32_OK:
                        info.WriteCardResult = CardInfo.WriteResult.WriteOk;
                        break;
                    // The error message is the second reply field when there is one; otherwise it
                    // is the whole reply joined back with commas.
                    case UDCS32_WRITE_FAILED:
                        info.WriteCardResult = CardInfo.WriteResult.GenericWriteError;
                        if (answer.Length > 1)
                            info.WriteErrorMessage = answer[1];
                        else
                            info.WriteErrorMessage = string.Join(",", answer);
                        break;
                    default:
                        info.WriteCardResult = CardInfo.WriteResult.GenericWriteError;
                        info.WriteErrorMessage = string.Join(",", answer);
                        break;
                }
            }
            finally
            {
                if (wasActive) timer.Start();
            }
        }

        private void PollReader(object o)
        {
            string[] answer;
            // Only OK and ABSENT are handled. Any other code leaves lastCardNumber unchanged until
            // a later tick.
            switch  (Action("1", out answer))
            {
                case UDCS32_OK:
                    if (Action("101", out answer) != UDCS32_OK)
                        return;
                    // When the seventh field exceeds 4096, the poll sends "2" and returns without
                    // an event or recording the id. A card that stays in the reader is handled the
                    // same way on every tick.
                    if (Convert.ToInt32(answer[6]) > 4096)
                    {
                        Action("2", out answer);
                        return;
                    }
                    string id = answer[2];

                    decimal currBalance = 0, maxBalance = 0;
                    int opNum = 0, pricelevel = 0, category = 0;
                    // An event is raised only when the id differs from the one last reported, so
                    // the same card on later polls is silent.
                    if (id != lastCardNumber)
                    {
                        if (!readOnly)
                        {
                            if (Action("102", out answer) != UDCS32_OK)
                                return;
                            // Balances arrive as integer hundredths, so the field "1234" becomes
                            // 12.34.
                            currBalance = Convert.ToInt32(answer[2]) / (decimal)100.0;
                            maxBalance = Convert.ToInt32(answer[3]) / (decimal)100.0;
                            opNum = Convert.ToInt32(answer[6]);

                            if (Action("103", out answer) != UDCS32_OK)
                                return;
                            pricelevel = Convert.ToInt32(answer[2]);    
                            category = Convert.ToInt32(answer[3]);
                        }

                        CardInfo info = new CardInfo(index, true);
                        // Track 0 is "DIVA" followed by the id left-padded with zeros to 20
                        // characters. For example, id 12345 gives DIVA00000000000000012345.
                        info.Tracks[0] = "DIVA" + new string('0', 20 - id.Length) + id;
                        // In read-only mode the event carries only the track; CardID, balances and
                        // price level keep their defaults.
                        if (!readOnly)
                        {
                            info.CardID = id;
                            info.CashBalance = currBalance;
                            info.MaxCashBalance = maxBalance;
                            info.OperationNum = opNum;
                            if (this.pricelevelField == PricelevelField.Category)
                                info.CardPricelevelCode = category;
                            else
                                info.CardPricelevelCode = pricelevel;
                        }

                        // The id is recorded before the event is raised, so a handler that calls
                        // Eject or CardWrite sees the current card.
                        lastCardNumber = id;
                        CardEvent(info);
                    }
                    break;

                case UDCS32_ABSENT:
                    // A removal event with null is raised only once, because lastCardNumber is
                    // cleared here.
                    if (lastCardNumber != null)
                    {
                        Trace.Trc("DIVA: Card removed");
                        lastCardNumber = null;
                        CardEvent(null);
                    }
                    break;
            }
        }
    }
}
