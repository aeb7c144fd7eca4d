/*
 * Wraps a native card-reader library behind ICardReader. The constructor reads the settings, opens
 * the reader on the configured port and builds a PollTimer around PollReader. PollReader checks
 * the reader status and reads the whole card. It raises CardEvent with a filled CardInfo when the
 * card ID changes, and with null once a stored card is cleared. CardWrite pauses polling, re-reads
 * the card and checks its ID. It then applies the new balance as a signed delta in hundredths and
 * re-reads to confirm it. lastCardData is the state shared by polling, writing and Eject.
 */
using System;
using System.Runtime.InteropServices;
using QUAVORIX.Core.Debug;
using QUAVORIX.FrontEnd.Devices.Interfaces;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.Translation;
using QUAVORIX.Utilities;

namespace QUAVORIX.FrontEnd.Devices.CardReaders
{
    public class CardReaderGironet : ICardReader
    {
        /// <summary>
        /// Takes the port text with its first three characters removed. The other three arguments
        /// are always passed as IntPtr.Zero, and the constructor treats a return of 0 as failure.
        /// </summary>
        [DllImport("gironet.dll", CharSet = CharSet.Ansi)]
        private static extern int InitReader(string port, IntPtr hwnd, IntPtr para, IntPtr callback);
        /// <summary>
        /// PollReader reads 1 as a card present and 0x100 as the reader not responding. CardWrite
        /// refuses to write unless this returns 1.
        /// </summary>
        [DllImport("gironet.dll", EntryPoint = "status")]
        private static extern int Status();
        /// <summary>
        /// Fills a TIPCGiroNetCard from the blocks selected by the bit mask in block. Callers treat
        /// 0 as success.
        /// </summary>
        [DllImport("gironet.dll")]
        private static extern int ReadGiroNetCard(ref int block, out TIPCGiroNetCard card);
        /// <summary>
        /// Takes a signed change in hundredths of the balance, not an absolute value. CardWrite
        /// treats 0 as success.
        /// </summary>
        [DllImport("gironet.dll")]
        private static extern int ChangeCredit(ref int balanceDelta);
        [DllImport("gironet.dll")]
        private static extern int CloseReader();

        /// <summary>
        /// Close sets this to null, and that is how Close, Enable and Disable know the reader is
        /// already shut.
        /// </summary>
        private PollTimer timer = null;
        /// <summary>
        /// Card last reported by PollReader. A CardID of NoCard means no card is held, which Eject
        /// and CardWrite both rely on.
        /// </summary>
        private TIPCGiroNetCard lastCardData;
        public event CardReaderEvent CardEvent;

        /// <summary>
        /// Card ID 0 serves as the "no card" sentinel, so a card that reads as ID 0 never raises
        /// CardEvent.
        /// </summary>
        const ulong NoCard = 0x00;
        /// <summary>
        /// Counts consecutive polls that got status 0x100. Any other status resets it, and Eject
        /// uses it to detect a dead reader.
        /// </summary>
        int readerAliveFailures = 0;

        /// <summary>
        /// When set, CardWrite refuses every write and PollReader leaves the ID, balance and
        /// price-level fields of CardInfo unset.
        /// </summary>
        readonly bool readOnly;
        /// <summary>
        /// _useUid makes the track ID the hex form of the card ID's bytes rather than its decimal
        /// form. _reverse flips the byte order first.
        /// </summary>
        readonly bool _useUid;
        readonly bool _reverse;

        /// <summary>
        /// Every setting is upper-cased before comparison, so values are case-insensitive. A bad
        /// Pricelevel, a missing Port or one shorter than 4 characters throws ArgumentException. A
        /// zero return from InitReader throws ApplicationException.
        /// </summary>
        public CardReaderGironet(IniValue param)
        {
            lastCardData.CardID = NoCard;

            string pricelevel = param.ValueOf("Pricelevel", "Category").ToUpper();
            switch (pricelevel)
            {
                case "CATEGORY":
                    this.pricelevelField = CategoryField.Category;
                    break;
                case "SUBCATEGORY":
                    this.pricelevelField = CategoryField.SubCategory;
                    break;
                default:
                    throw new ArgumentException("Invalid pricelevel field " + pricelevel);
            }
            readOnly = param.ValueOf("ReadOnly", "NO").ToUpper() == "YES";
            _useUid = param.ValueOf("USEUID", "NO").ToUpper() == "YES";
            _reverse = param.ValueOf("REVERSE", "NO").ToUpper() == "YES";

            string port = param.ValueOf("Port", null);
            if (port == null)
            {
                throw new ArgumentException("Port is not specified");
            }
            if (port.Length < 4)
            {
                throw new ArgumentException("Port format is not correct");
            }

            // The length check guarantees at least one character remains. For example, a Port of
            // COM3 passes "3" to the library.
            int rc = InitReader(port.Substring(3), IntPtr.Zero, IntPtr.Zero, IntPtr.Zero);
            if (rc == 0)
            {
                throw new ApplicationException("Gironet reader: cannot open the device");
            }
            Trace.Log("Gironet Reader created, InitReader rc={0:X4}", rc);
            timer = new PollTimer(new System.Threading.TimerCallback(this.PollReader), null, "Card Reader Gironet", 1000, 100);
        }
        /// <summary>
        /// Lets the native reader be closed even if Close is never called explicitly.
        /// </summary>
        ~CardReaderGironet()
        {
            Close();
        }
        public void Close()
        {
            // CloseReader sits inside the null check, so calling Close again, or from the
            // finalizer after an explicit Close, does not close the native reader twice.
            if (timer != null)
            {
                timer.Dispose();
                CloseReader();
            }
            timer = null;
        }

        public void Enable()
        {
            if (timer != null)
            {
                timer.Start();
            }
        }

        public void Disable()
        {
            if (timer != null)
            {
                timer.Stop();
            }
        }

        /// <summary>
        /// True when no card is held, or after more than 3 consecutive unresponsive polls. For
        /// example, the fourth 0x100 status in a row makes it true.
        /// </summary>
        public bool Eject()
        {
            return lastCardData.CardID == NoCard || readerAliveFailures > 3;
        }

        int index;
        /// <summary>
        /// Passed to every CardInfo that PollReader creates.
        /// </summary>
        public int Index { get => index; set => index = value; }

        /// <summary>
        /// Reports its outcome only through the result and message fields of info. It never throws
        /// for card errors.
        /// </summary>
        public void CardWrite(CardInfo info)
        {
            if(readOnly)
            {
                info.WriteCardResult = CardInfo.WriteResult.GenericWriteError;
                return;
            }
            // Captured before stopping, so the finally block restarts polling only if it was
            // running on entry.
            bool wasActive = timer.Active;
            try
            {
                // Set first so that each early return below leaves the caller told to continue.
                info.WriteContinueResult = CardInfo.WriteContinue.MustContinue;
                // Polling is stopped before the card is touched so PollReader cannot read or raise
                // events in the middle of the write; if the timer cannot be stopped the write is
                // not attempted. The finally block restarts it, if it was running, on every path.
                if (!timer.Stop())
                {
                    info.WriteCardResult = CardInfo.WriteResult.NoOperation;
                    return;
                }
                // Relies on the card that PollReader stored. If polling has not yet seen a card,
                // no native call is made.
                if (lastCardData.CardID == NoCard)
                {
                    info.WriteCardResult = CardInfo.WriteResult.CardNotPresent;
                    return;
                }
                TIPCGiroNetCard cardData;
                int rc = Status();
                if (rc != 1)
                {
                    info.WriteCardResult = CardInfo.WriteResult.CardNotPresent;
                    return;
                }
                // 0x3F has the six low bits set, selecting the same full read that PollReader
                // uses.
                int block = 0x3F;
                rc = ReadGiroNetCard(ref block, out cardData);
                if (rc != 0)
                {
                    info.WriteCardResult = CardInfo.WriteResult.CardNotPresent;
                    return;
                }
                // Compared as the decimal text of CardID, the same form PollReader puts in
                // info.CardID, even when _useUid changes the track ID.
                if (info.CardID != cardData.CardID.ToString())
                {
                    info.WriteCardResult = CardInfo.WriteResult.CardIsDifferent;
                    return;
                }
                //write
                int delta = decimal.ToInt32(info.NewBalance * 100) - cardData.CashSector.CashBlock.iCredit;
                if (delta != 0)
                {
                    rc = ChangeCredit(ref delta);
                    Trace.Trc("GIRONET: ChangeCredit({0})={1}", delta, rc);
                }
                else
                {
                    // An unchanged balance skips the native write but still goes through the
                    // confirming re-read below.
                    rc = 0;
                }
                if (rc == 0)
                {
                    block = 0x3F;
                    // Re-reads the card after the change so the stored balance, not the call's
                    // return code, decides success.
                    rc = ReadGiroNetCard(ref block, out cardData);
                    if (rc != 0)
                    {
                        info.WriteContinueResult = CardInfo.WriteContinue.MustContinue;
                        info.WriteCardResult = CardInfo.WriteResult.CardNotPresent;
                        return;
                    }
                    // Credit is iCredit divided by 100, so this compares in the same units as
                    // NewBalance.
                    if (info.NewBalance != cardData.Credit)
                    {
                        info.WriteContinueResult = CardInfo.WriteContinue.MustContinue;
                        info.WriteCardResult = CardInfo.WriteResult.GenericWriteError;
                        info.WriteErrorMessage = Trl.T("GIRONET Reader: The new balance {0:N} was not correctly written.\nPut the card on the reader and try again", info.NewBalance);
                        return;
                    }
                    info.WriteCardResult = CardInfo.WriteResult.WriteOk;
                    // While OperationNum is still 0, the card's cash counter after the write is
                    // stored there. Otherwise it goes into DeleteOperationNum.
                    if (info.OperationNum == 0)
                    {
                        info.OperationNum = cardData.CashSector.CashBlock.iCounter;
                    }
                    else
                    {
                        info.DeleteOperationNum = cardData.CashSector.CashBlock.iCounter;
                    }
                }
                else
                {
                    info.WriteCardResult = CardInfo.WriteResult.GenericWriteError;
                    info.WriteErrorMessage = Trl.T("GIRONET Reader: Cannot write on card.\nError code #{0}", rc);
                }
            }
            finally
            {
                // Runs on every path, including the early returns and any exception.
                if (wasActive) timer.Start();
            }
        }

        /// <summary>
        /// Chooses whether iCategory or iSubCategory becomes CardPricelevelCode. It is fixed by the
        /// Pricelevel setting in the constructor.
        /// </summary>
        private readonly CategoryField pricelevelField;
        private enum CategoryField
        {
            Category,
            SubCategory
        }

        /// <summary>
        /// Runs from the PollTimer. It raises CardEvent with a CardInfo when the card ID differs
        /// from lastCardData. It raises CardEvent with null when the final check finds rc at 0 and
        /// a stored card.
        /// </summary>
        private void PollReader(object state)
        {
            int rc = Status();

            // Returns before any card logic, so lastCardData is kept and no removal event fires
            // while the reader is silent.
            if (rc == 0x100)
            {
                Trace.Trc("Gironet: the reader is not responding");
                readerAliveFailures++;
                return;
            }
            readerAliveFailures = 0;
            if (rc == 1)
            {
                TIPCGiroNetCard cardData;
                int block = 0x3F;   //all = 111111b
                rc = ReadGiroNetCard(ref block, out cardData);
                if (rc == 0)
                {
                    // Only a change of ID raises an event, so a card left on the reader is not
                    // reported again on each poll.
                    if (lastCardData.CardID != cardData.CardID)
                    {
                        Trace.Log("Gironet: new card read\n" +
                            "*** IDSector.IDHead**\n" +
                            " iCardType={0}\n" +
                            " iCardID={1}\n" +
                            " iProjectID={2}\n" +
                            " byVersion={3}\n" +
                            "** IDSector.IDBlock**\n" +
                            " iCounter={4}\n" +
                            " byLocked={5}\n" +
                            " iLockedBy={6}\n" +
                            " byCurrency={7}\n" +
                            " iPinCode={8}\n" +
                            " iCategory={9}\n" +
                            " iSubCategory={10}\n" +
                            "** CashSector.CashBlock**\n" +
                            " iCounter={11}\n" +
                            " iCredit={12}\n" +
                            " iSubvalue={13}\n" +
                            " iSubCount={14}\n" +
                            " iSubZone={15}\n" +
                            " iSubDate={16}\n",
                            cardData.IDSector.IDHead.iCardType,
                            cardData.IDSector.IDHead.iCardID,
                            cardData.IDSector.IDHead.iProjectID,
                            cardData.IDSector.IDHead.byVersion,
                            cardData.IDSector.IDBlock.iCounter, 
                            cardData.IDSector.IDBlock.byLocked,
                            cardData.IDSector.IDBlock.iLockedBy,
                            cardData.IDSector.IDBlock.byCurrency,
                            cardData.IDSector.IDBlock.iPinCode,
                            cardData.IDSector.IDBlock.iCategory, 
                            cardData.IDSector.IDBlock.iSubCategory,
                            cardData.CashSector.CashBlock.iCounter,
                            cardData.CashSector.CashBlock.iCredit,
                            cardData.CashSector.CashBlock.iSubvalue,
                            cardData.CashSector.CashBlock.iSubCount,
                            cardData.CashSector.CashBlock.iSubZone,
                            cardData.CashSector.CashBlock.iSubDate);

                        // Stored before the event is raised, so handlers calling Eject or
                        // CardWrite see the new card.
                        lastCardData = cardData;
                        string strId = cardData.CardID.ToString();
                        if (_useUid)
                        {
                            // The ulong gives 8 bytes in BitConverter order. These become 16
                            // upper-case hex digits, which the padding below extends to 20.
                            byte[] bytes = BitConverter.GetBytes(cardData.CardID);
                            if (_reverse)
                            {
                                Array.Reverse(bytes);
                            }
                            var result = new System.Text.StringBuilder();
                            foreach (byte b in bytes)
                                result.AppendFormat("{0:x2}", b);
                            strId = result.ToString().ToUpper();
                        }
                        // The decimal form is also padded. For example, ID 12345 becomes
                        // 00000000000000012345.
                        strId = strId.PadLeft(20, '0');
                        CardInfo info = new CardInfo(index, true);
                        // The track joins the padded ID with the project ID, version, category and
                        // subcategory, each zero-padded to a fixed width and separated by dots.
                        info.Tracks[0] = String.Format("GIRONET{0}.{1:0000000000}.{2:000}.{3:000000000}.{4:000000000}",
                            strId, 
                            cardData.IDSector.IDHead.iProjectID, 
                            cardData.IDSector.IDHead.byVersion, 
                            cardData.IDSector.IDBlock.iCategory, 
                            cardData.IDSector.IDBlock.iSubCategory);

                        // In read-only mode the listener gets only the track text and no balance.
                        if (!readOnly)
                        {
                            info.CardID = cardData.CardID.ToString();
                            info.CashBalance = cardData.Credit;
                            if (pricelevelField == CategoryField.SubCategory)
                            {
                                info.CardPricelevelCode = cardData.IDSector.IDBlock.iSubCategory;
                            }
                            else
                            {
                                info.CardPricelevelCode = cardData.IDSector.IDBlock.iCategory;
                            }
                        }
                        // A card reading as NoCard is still stored above but raises no event.
                        if (cardData.CardID != NoCard)
                        {
                            CardEvent(info);
                        }
                    }
                }
                else
                {
                    // A failed read sets rc to 0 so the check below clears any stored card and
                    // reports its removal.
                    rc = 0;
                }
            }
            // The ID is cleared before the event so handlers see no card through Eject.
            if (rc == 0 && lastCardData.CardID != NoCard)
            {
                Trace.Trc("GIRONET: Card removed");
                lastCardData.CardID = NoCard;
                CardEvent(null);
            }
        }

        /// <summary>
        /// Gironet records
        /// </summary>
        #region Gironet records
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct TIDSector
        {
            public TIDHead IDHead;
            public TIDBlock IDBlock;
        };
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct TIDHead
        {
            public int iCardType;
            public ulong iCardID;
            public int iProjectID;
            public Byte byVersion;
        };
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct TIDBlock
        {
            public UInt16 iCounter;
            public byte byLocked;
            public int iLockedBy;
            public byte byCurrency;
            public Int16 iPinCode;
            public UInt16 iCategory;
            public UInt16 iSubCategory;
        };

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct TCashSector
        {
            public TCashHead CashHead;
            public TCashBlock CashBlock;
        };
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct TCashHead
        {
            public Byte iTariff;
            public uint iValidThru;
            public uint iValidFrom;
            public UInt16 iLimitPos;
            public UInt16 iLimitNeg;
        };
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct TCashBlock
        {
            public UInt16 iCounter;
            /// <summary>
            /// Balance in hundredths. CardWrite computes its delta against this value.
            /// </summary>
            public int iCredit;
            public UInt16 iSubvalue;
            public Byte iSubCount;
            public Byte iSubZone;
            public ulong iSubDate;
        };

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct TEduSector
        {
            public TEduHead EduHead;
            public TEduBlock EduBlock;
        };
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct TEduHead
        {
            public UInt16 iDailyMaxValue;
            public uint iMatrikel;
            public uint iLibraryNo;
            public Byte iExtra;
            public UInt16 iExtra2;
        };
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct TEduBlock
        {
            public UInt16 iCounter;
            public UInt16 iPickUpDate;
            public UInt16 iRevalueCounter;
            public UInt16 iDailyMaxDate;
            public UInt16 iValidThruCampus;
            public Byte iContribution;
            public UInt16 iValidThruLibrary;
            public Byte iState;
        };

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct TIPCGiroNetCard
        {
            /// <summary>
            /// The leading byte of the record that the library fills. This code does not read it.
            /// </summary>
            public byte Status;
            public TIDSector IDSector;
            public TCashSector CashSector;
            public TEduSector EduSector;
            // custom functions
            public ulong CardID { get { return IDSector.IDHead.iCardID; } set { IDSector.IDHead.iCardID = value; } }
            /// <summary>
            /// For example, an iCredit of 1234 gives 12.34, the unit used by CashBalance and
            /// NewBalance.
            /// </summary>
            public decimal Credit { get { return (decimal)CashSector.CashBlock.iCredit/100; } }
        };
        #endregion Gironet records

    }
}
