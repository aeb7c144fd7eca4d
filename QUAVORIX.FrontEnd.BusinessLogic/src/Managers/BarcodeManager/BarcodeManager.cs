/*
 * Classifies a scanned or typed barcode into one typed result by trying sources in a fixed order:
 * badge decoding through BLogic, then the database article/menu lookup, then promotion activation
 * records, then the plugin event manager. The first source that matches wins, so a barcode that
 * decodes as a badge is reported as a customer even if an article shares it. Anything still
 * unmatched becomes an UnknownDecodedBarcode.
 */
using QUAVORIX.Core.DataClasses;
using QUAVORIX.FrontEnd.BusinessLogic.Managers.BarcodeManager.Results;
using QUAVORIX.FrontEnd.BusinessLogic.Plugins;
using QUAVORIX.FrontEnd.Devices.SharedInterfaces;
using QUAVORIX.FrontEnd.SharedClasses;

namespace QUAVORIX.FrontEnd.BusinessLogic.Managers.BarcodeManager;

public class BarcodeManager : IBarcodeManager
{
    private readonly IPluginEventManager _pluginEventManager;

    public BarcodeManager(IPluginEventManager pluginEventManager)
    {
        _pluginEventManager = pluginEventManager;
    }

    public DecodedBarcodeBase DecodeBarcode(BLogic bl, BarcodeInfo info)
    {
        // The barcode is put into the first track and flagged as a barcode so that DecodeBadge can
        // read it as card data.
        var cardInfo = new CardInfo(-1, false);
        cardInfo.IsBarcode = true;
        cardInfo.Tracks[0] = info.Barcode;

        if (bl.DecodeBadge(cardInfo))
        {
            var res = new CustomerDecodedBarcode()
            {
                CardNum = cardInfo.CardNum,
                IsManual = info.ManualInput
            };
            return res;
        }

        var code = bl.DB.GetArticleMenuCodeByBarcode(info, out var menuWasFound, out var _);
        if (!string.IsNullOrEmpty(code))
        {
            if (menuWasFound)
                return new MenuDecodedBarcode { MenuCode = code };

            return new ArticleDecodedBarcode { ArticleCode = code };
        }

        if (bl.DB.GetPromotionActivationRecordByBarcode(info, out DbPromotion promotion, out DbPromotionBarcode barcode))
        {
            return new PromotionDecodedBarcode { PromotionCode = promotion.Code, ActivationBarcode = barcode.ActivationBarcode };
        }

        var resPlugin = _pluginEventManager.DecodeBarcode(info);
        // A plugin answer counts only when it is marked processed and carries a result object.
        return resPlugin.Processed && resPlugin.DecodedBarcode != null ? resPlugin.DecodedBarcode : new UnknownDecodedBarcode();
    }
}
