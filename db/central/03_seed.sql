-- Seed data, plainest working form: what the Admin, the front-end server and the till read at
-- their start, and enough sale items for a sale. No licence row or key (ad_license_* stay empty).
-- Operator 1, password 1234: passwd holds Encryption.ComputeHash("1234", 1,
-- PBKDF2WithHmacSHA256_610000), i.e. Base64 of PBKDF2-HMAC-SHA256("1234" + U+0001 + "1", 16 salt
-- bytes 01..0F 11, 610000 rounds, 32 bytes) followed by the salt bytes.

INSERT INTO visibility_criteria (id, code, description) VALUES (1, 1, 'All');

-- language_id is Trl's hash of the language code: 'e'*256+'n' = 25966 (English).
INSERT INTO system_languages (language_id, enabled, main_language) VALUES (25966, 1, 1);

-- Date format 1 (ddMMyyyy), time format 1 (24 hours), barcode type 1 (EAN 13): items of the system parameters form's lists.
INSERT INTO system_parameters (id, num_decimals, optional_decimals, round_factor, pay_round_factor, pay_rounding_method,
  decimal_separator, thousand_separator, date_format, date_separator, time_format, time_separator,
  local_currency_description, system_currency_symbol, transaction_days, journal_days, ahead_download_days, auto_refresh, barcode_type)
VALUES (0, 2, 0, 0.01, 0.01, 1, '.', ',', 1, '.', 1, ':', 'EUR', '€', 365, 365, 7, 20, 1);
-- The four dietary categories the dietary information form edits, as the system parameters name them: allergens and
-- properties (attributes with pictures), nutritional values (texts) and other information (links). A custom attribute
-- category that is none of them (a new one too) is entered in the custom attributes form.
INSERT INTO custom_attr_categories (id, code, description) VALUES
  (1, '1', 'Allergens'), (2, '2', 'Properties'), (3, '3', 'Nutritional values'), (4, '4', 'Other information');
UPDATE system_parameters SET dietary_allergens_id = 1, dietary_properties_id = 2, dietary_nutr_values_id = 3, dietary_other_info_id = 4 WHERE id = 0;
-- The plug-ins' one-row parameters, read at id 0 as the system parameters are: Satispay's setup (read at a payment's
-- Update) and Web Order And Delivery's parameters (read by Wonds definitions' refresh).
INSERT INTO sp_setup (id) VALUES (0);
INSERT INTO zensaro_parameters (id) VALUES (0);

INSERT INTO regions (id, code, description, num_decimals, optional_decimals, round_factor, pay_round_factor, pay_rounding_method,
  decimal_separator, thousand_separator, date_format, date_separator, time_format, time_separator,
  local_currency_description, local_currency_symbol, currency_ratio_numerator, currency_ratio_denumerator)
VALUES (1, 1, 'Region 1', 2, 0, 0.01, 0.01, 1, '.', ',', 0, '.', 0, ':', 'EUR', '€', 1, 1);

INSERT INTO locations (id, code, description, region_id) VALUES (1, 1, 'Location 1', 1);

INSERT INTO vats (id, code, description, vat_percent, visibility_criteria_id) VALUES
  (1, 1, 'VAT 22%', 22, 1),
  (2, 2, 'VAT 10%', 10, 1);

-- No order service (ond_shop_type NULL) and dynamic IPV4 peer addresses (p2p_protocol_type 1), as the
-- shops form stores them: its combos have no item 0, so a 0 read back was taken for a change on every load.
INSERT INTO shops (id, code, description, location_id, default_vat_id, is_open, primary_closing_type, secondary_closing_type, drawer_cheques_details, drawer_creditcards_details, drawer_filter_payments, initial_drawer_count_mandatory, end_of_day_offset, ond_shop_type, p2p_protocol_type) VALUES (1, 1, 'Shop 1', 1, 1, 1, 1, 0, 0, 1, 0, 0, 0, NULL, 1);

-- tax_mode 2: VAT included (DbPricelevel.TaxingMode.IncludedVAT).
INSERT INTO pricelevels (id, code, description, global_pricelevel, visibility_criteria_id, tax_mode) VALUES (1, 1, 'Standard', 1, 1, 2);

-- template_type 3: journal (DbPrintoutTemplate.TemplateType.Journal); printer markup (BR, RTAB) as the printers decode it;
-- a voided line (its trans-item has a delete-operator-id) is left out.
INSERT INTO printout_templates (id, code, description, template, template_type, increment_printcount, visibility_criteria_id) VALUES (1, 1, 'Journal',
'<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
<xsl:output method="html" version="4.0" indent="no"/>
<xsl:template match="/transaction">
<xsl:text>Transaction </xsl:text><xsl:value-of select="trans-num"/><xsl:text> </xsl:text><xsl:value-of select="trans-date"/><xsl:text> </xsl:text><xsl:value-of select="trans-time"/><BR/>
<xsl:for-each select="trans-item[not(delete-operator-id)]">
<xsl:value-of select="quantity"/><xsl:text> </xsl:text><xsl:value-of select="description"/><RTAB><xsl:value-of select="total-price"/></RTAB><BR/>
</xsl:for-each>
<xsl:text>Total</xsl:text><RTAB><xsl:value-of select="total"/></RTAB><BR/>
</xsl:template>
</xsl:stylesheet>', 3, 0, 1);

-- till_type 1: touch screen till; its closed transactions are written to the journal with template 1.
INSERT INTO tills (id, code, description, shop_id, till_type, enabled, default_pricelevel_id, journal_template_id, login_mode) VALUES (1, 1, 'Till 1', 1, 1, 1, 1, 1, 0);

INSERT INTO permission_profiles (id, code, description, access_level, visibility_criteria_id) VALUES (1, 1, 'Administrator', 9999, 1);
-- A missing permission row allows the function; ADMINACCESS is given explicitly.
INSERT INTO admin_permissions (id, permission_profile_id, function_name, permission) VALUES (1, 1, 'ADMINACCESS', 1);

-- Language 0 is the system language (the ini's LANGUAGE): the operators form offers the languages of the
-- loaded dictionaries besides it, and none ships.
INSERT INTO operators (id, code, description, passwd, permission_profile_id, enabled, language, visibility_criteria_id)
VALUES (1, 1, 'Administrator', 'CY4RbugXjnARK3uKxoQP+vwUxA6yBR6qkkLCjPKVHJcBAgMEBQYHCAkKCwwNDg8R', 1, 1, 0, 1);

-- measure unit 1: pieces (DbArticle.StdMeasureUnitIds.Pieces).
INSERT INTO measure_units (id, code, description, num_decimals, is_valid, measure_unit_type, input_factor, max_value) VALUES (1, '1', 'Pieces', 0, 1, 1, 1, 999);

-- payment_type 1: cash; amount_input 1 (not paid): without a keyed amount it pays what is open.
INSERT INTO payments (id, code, description, payment_type, is_valid, open_drawer, amount_input) VALUES (1, 1, 'Cash', 1, 1, 1, 1);

-- payment 2: a card payment (payment_type 3, credit card) paying what is open; with no EFT terminal
-- (none in the ini, or none licensed) the till authorises it by hand on the card issuer it
-- reads from credit_cards (manual_authorization 1; the only one is taken without asking).
INSERT INTO payments (id, code, description, payment_type, is_valid, open_drawer, amount_input) VALUES (2, 2, 'Card', 3, 1, 0, 1);
INSERT INTO credit_cards (id, code, description, manual_authorization, is_debit_card, card_name_ident, card_number_ident, visibility_criteria_id)
VALUES (1, 1, 'Credit card', 1, 0, '', '', 1);

-- The euro notes and coins the drawer count lists (no region: the default set).
INSERT INTO note_amounts (id, amount, is_coin, region_id) VALUES
  (1, 50, 0, NULL), (2, 20, 0, NULL), (3, 10, 0, NULL), (4, 5, 0, NULL),
  (5, 2, 1, NULL), (6, 1, 1, NULL), (7, 0.50, 1, NULL), (8, 0.20, 1, NULL), (9, 0.10, 1, NULL);

INSERT INTO currencies (id, code, description, decimals, round_factor, payment_id) VALUES (1, 'EUR', 'Euro', 2, 0.01, 1);

INSERT INTO groups (id, code, description, visibility_criteria_id) VALUES
  (1, '1', 'Drinks', 1),
  (2, '2', 'Food', 1);

-- The delta database (DeltaDB): on all day (start = stop), a delta of more than 10000 rows makes the
-- till take a full snapshot (full_db_refresh_behavior 1). The articles, their prices and barcodes are
-- logged from here on (ad_delta_tables); each select takes the changed rows as the till's snapshot does.
INSERT INTO ad_delta_parameters (ddb_retention_days, full_db_refresh_behavior, max_delta_records, start_minutes, stop_minutes) VALUES (30, 1, 10000, 0, 0);
INSERT INTO ad_delta_tables (table_name, select_sql) VALUES
  ('articles', 'SELECT articles.* FROM ad_delta_modification_log delta JOIN articles ON articles.id=delta.record_id WHERE delta.table_name = ''articles'' AND delta.is_delete = 0 AND delta.modification_sequence > :LastModification '
    || 'AND articles.is_valid=1 AND articles.visibility_criteria_id IN (:VisibilityList) :PartialLocalDBArticlesFilter'),
  ('prices', 'SELECT p.* FROM ad_delta_modification_log delta JOIN prices p ON p.id=delta.record_id JOIN articles ON articles.id=p.article_id JOIN pricelevels pl ON pl.id=p.pricelevel_id '
    || 'WHERE delta.table_name = ''prices'' AND delta.is_delete = 0 AND delta.modification_sequence > :LastModification AND articles.is_valid=1 AND articles.visibility_criteria_id IN (:VisibilityList) '
    || 'AND (pl.visibility_criteria_id IN (:VisibilityList) OR pl.global_pricelevel = 1) :PartialLocalDBArticlesFilter'),
  ('barcodes', 'SELECT b.id, UPPER(b.barcode) AS barcode, b.quantity, b.price, articles.code article_code, b.uom_unit_id FROM ad_delta_modification_log delta JOIN barcodes b ON b.id=delta.record_id '
    || 'JOIN articles ON articles.id=b.article_id WHERE delta.table_name = ''barcodes'' AND delta.is_delete = 0 AND delta.modification_sequence > :LastModification '
    || 'AND articles.is_valid=1 AND articles.visibility_criteria_id IN (:VisibilityList) :PartialLocalDBArticlesFilter');

-- article_type 1: drawer and turnover; sale items (not additions, containers or supplements).
INSERT INTO articles (id, code, description, group_a_id, vat1_id, vat2_id, vat3_id, vat4_id, measure_unit_id, article_type, is_valid, visibility_criteria_id,
  is_addition, is_container, is_supplement) VALUES
  (1, '1', 'Water', 1, 1, 1, 1, 1, 1, 1, 1, 1, 0, 0, 0),
  (2, '2', 'Coffee', 1, 2, 2, 2, 2, 1, 1, 1, 1, 0, 0, 0),
  (3, '3', 'Sandwich', 2, 2, 2, 2, 2, 1, 1, 1, 1, 0, 0, 0),
  (4, '4', 'Salad', 2, 2, 2, 2, 2, 1, 1, 1, 1, 0, 0, 0);

-- Article 5, tea: left out of shop 1's assortment (below), so the till with the Assortments plug-in (028)
-- refuses it; no key sells it, its barcode is 8001234567903.
INSERT INTO articles (id, code, description, group_a_id, vat1_id, vat2_id, vat3_id, vat4_id, measure_unit_id, article_type, is_valid, visibility_criteria_id,
  is_addition, is_container, is_supplement) VALUES (5, '5', 'Tea', 1, 2, 2, 2, 2, 1, 1, 1, 1, 0, 0, 0);
INSERT INTO prices (id, article_id, pricelevel_id, price) VALUES (5, 5, 1, 1.80);
-- Shop 1's assortment (028): the four articles above, valid from 2000 with no end, in the shop's default
-- assortment (is_default 1: sold without asking).
INSERT INTO assortments (id, article_id, shop_id, date_from, is_default, is_valid) VALUES
  (1, 1, 1, '2000-01-01', 1, 1), (2, 2, 1, '2000-01-01', 1, 1), (3, 3, 1, '2000-01-01', 1, 1), (4, 4, 1, '2000-01-01', 1, 1);

-- EAN-13 barcodes of the sandwich and the tea.
INSERT INTO barcodes (id, article_id, barcode) VALUES (1, 3, '8001234567897'), (2, 5, '8001234567903');

INSERT INTO prices (id, article_id, pricelevel_id, price) VALUES
  (1, 1, 1, 1.50),
  (2, 2, 1, 1.20),
  (3, 3, 1, 4.50),
  (4, 4, 1, 6.00);

-- discount 1: 10% on the whole transaction (applied_on 4, discount_type 3 percent, threshold_type 1 amount;
-- the threshold is the upper bound of the amount the value applies to).
INSERT INTO discounts (id, code, description, applied_on, discount_type, is_valid, is_variable, threshold_type, usage_restrictions,
  apply_on_subsidized_articles, visibility_criteria_id) VALUES (1, '1', '10% off', 4, 3, 1, 0, 1, 0, 1, 1);
INSERT INTO discount_values (id, discount, discount_id, pricelevel_id, threshold) VALUES (1, 10, 1, 1, 999999);

-- customer 1, card 100: identification card (card_type 4), a sale can be suspended on it.
INSERT INTO customers (id, code, description, card_num, card_type, is_valid, visibility_criteria_id) VALUES (1, '1', 'Customer 1', '100', 4, 1, 1);

-- Till template 1 (touch screen) on till 1, shown from layer 1 (the till's default layer): the selling
-- list and keys for Water (function 2: article 1) and total (function 13) on layer 1, the layer of
-- the sale; the total shows layer 0, the total view, with the cash key (function 3: payment 1). On
-- the 640x480 layout the till scales to its screen; colours are RGB numbers. aspect_ratio 1 is 4:3 (2 16:9),
-- which the till templates form's keyboard editor is opened with.
INSERT INTO till_templates (id, code, description, till_type, visibility_criteria_id, aspect_ratio) VALUES (1, 1, 'Till template 1', 1, 1, 1);
INSERT INTO tilltpl_layer_parameters (id, till_template_id, layer_num, label, selling_list_x, selling_list_y, selling_list_width,
  selling_list_height) VALUES (1, 1, 0, 'Total', 10, 10, 300, 400), (2, 1, 1, 'Sale', 10, 10, 300, 400);
INSERT INTO tilltpl_enhanced_keys (id, till_template_id, layer_num, function_num, data_id, key_text, location_x, location_y,
  width, height, fg_color, bg_color, font_name, font_size) VALUES
  (1, 1, 1, 2, 1, 'Water', 330, 10, 140, 80, 0, 13421823, 'Arial', 12),
  (2, 1, 1, 13, 0, 'Total', 330, 100, 140, 80, 0, 16777164, 'Arial', 12),
  (3, 1, 0, 3, 1, 'Cash', 330, 10, 140, 80, 0, 13434828, 'Arial', 12);

-- Till template 1's keys for the till's jobs (function numbers of KeyData, data ids of the rows above):
-- on layer 1 the other three articles (2), quantity (9), void line (109), the 10% discount (55:
-- discount 1), the customer card (15: asks the card number; card 100 resumes what was suspended on
-- it) and suspend on the customer (27), and under the selling list the function keys (7) logout (2),
-- final drawer count (63) and shift close (80); on layer 0, the total view, the card payment (3: payment 2).
INSERT INTO tilltpl_enhanced_keys (id, till_template_id, layer_num, function_num, data_id, key_text, location_x, location_y,
  width, height, fg_color, bg_color, font_name, font_size) VALUES
  (4, 1, 1, 2, 2, 'Coffee', 480, 10, 140, 80, 0, 13421823, 'Arial', 12),
  (5, 1, 1, 2, 3, 'Sandwich', 480, 100, 140, 80, 0, 13421823, 'Arial', 12),
  (6, 1, 1, 2, 4, 'Salad', 330, 190, 140, 80, 0, 13421823, 'Arial', 12),
  (7, 1, 1, 9, 0, 'Quantity', 480, 190, 140, 80, 0, 16777215, 'Arial', 12),
  (8, 1, 1, 109, 0, 'Void line', 330, 280, 140, 80, 0, 16764108, 'Arial', 12),
  (9, 1, 1, 55, 1, 'Discount 10%', 480, 280, 140, 80, 0, 16777215, 'Arial', 12),
  (10, 1, 1, 15, 0, 'Customer card', 330, 370, 140, 80, 0, 16777215, 'Arial', 12),
  (11, 1, 1, 27, 1, 'Suspend', 480, 370, 140, 80, 0, 16777215, 'Arial', 12),
  (12, 1, 1, 7, 2, 'Logout', 10, 420, 95, 50, 0, 14737632, 'Arial', 10),
  (13, 1, 1, 7, 63, 'Drawer count', 112, 420, 95, 50, 0, 14737632, 'Arial', 10),
  (14, 1, 1, 7, 80, 'Shift close', 214, 420, 95, 50, 0, 14737632, 'Arial', 10),
  (15, 1, 0, 3, 2, 'Card', 330, 100, 140, 80, 0, 13434828, 'Arial', 12);

-- Printout template 2: the bill (template_type 1), printed on till 1's receipt printer when a sale closes;
-- printer markup (BR, RTAB) as the printers decode it; a voided line (its trans-item has a delete-operator-id) is left out.
INSERT INTO printout_templates (id, code, description, template, template_type, increment_printcount, visibility_criteria_id) VALUES (2, 2, 'Bill',
'<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
<xsl:output method="html" version="4.0" indent="no"/>
<xsl:template match="/transaction">
<xsl:text>Bill </xsl:text><xsl:value-of select="trans-num"/><xsl:text> </xsl:text><xsl:value-of select="trans-date"/><xsl:text> </xsl:text><xsl:value-of select="trans-time"/><BR/>
<xsl:for-each select="trans-item[not(delete-operator-id)]">
<xsl:value-of select="quantity"/><xsl:text> </xsl:text><xsl:value-of select="description"/><RTAB><xsl:value-of select="total-price"/></RTAB><BR/>
</xsl:for-each>
<xsl:text>Total</xsl:text><RTAB><xsl:value-of select="total"/></RTAB><BR/>
</xsl:template>
</xsl:stylesheet>', 1, 1, 1);
UPDATE tills SET till_template_id = 1, default_layer = 1, bill_template_id = 2 WHERE id = 1;

-- Printout template 3: the drawer count (template_type 10), printed when a count is saved; shop 1's
-- drawer count template (the till has no built-in one).
INSERT INTO printout_templates (id, code, description, template, template_type, increment_printcount, visibility_criteria_id) VALUES (3, 3, 'Drawer count',
'<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
<xsl:output method="html" version="4.0" indent="no"/>
<xsl:template match="/drawer_print">
<xsl:value-of select="drawer_count"/><xsl:text> </xsl:text><xsl:value-of select="timestamp"/><BR/>
<xsl:text>Cash</xsl:text><RTAB><xsl:value-of select="counted_payments_cash"/></RTAB><BR/>
<xsl:text>Credit cards</xsl:text><RTAB><xsl:value-of select="counted_payments_creditcards"/></RTAB><BR/>
</xsl:template>
</xsl:stylesheet>', 10, 0, 1);
UPDATE shops SET drawer_count_template_id = 3 WHERE id = 1;

-- Till 2: a handheld (till_type 4, pocket PC) on shop 1, served by a till program whose ini has a
-- TERMINALSERVER line (047 draws its screens for the handheld). Till template 2, laid out on 480x640 (the
-- till halves it for the 240x320 handheld): the selling list, Water and Total on layer 1, Cash on layer 0.
INSERT INTO till_templates (id, code, description, till_type, visibility_criteria_id, aspect_ratio) VALUES (2, 2, 'Handheld template', 4, 1, 1);
INSERT INTO tilltpl_layer_parameters (id, till_template_id, layer_num, label, selling_list_x, selling_list_y, selling_list_width,
  selling_list_height) VALUES (3, 2, 0, 'Total', 10, 10, 460, 300), (4, 2, 1, 'Sale', 10, 10, 460, 300);
INSERT INTO tilltpl_enhanced_keys (id, till_template_id, layer_num, function_num, data_id, key_text, location_x, location_y,
  width, height, fg_color, bg_color, font_name, font_size) VALUES
  (16, 2, 1, 2, 1, 'Water', 10, 330, 220, 140, 0, 13421823, 'Arial', 20),
  (17, 2, 1, 13, 0, 'Total', 250, 330, 220, 140, 0, 16777164, 'Arial', 20),
  (18, 2, 0, 3, 1, 'Cash', 10, 330, 220, 140, 0, 13434828, 'Arial', 20);
INSERT INTO tills (id, code, description, shop_id, till_type, enabled, default_pricelevel_id, journal_template_id, till_template_id, default_layer, bill_template_id)
VALUES (2, 2, 'Handheld 1', 1, 4, 1, 1, 1, 2, 1, 2);
-- The same keys of templates 1 and 2 in the old templates' key table (a grid of key numbers), which
-- Configure keyboard converts an old template from: on the touch screen keys 16 on fill a 7-column grid
-- on layer 1 and keys 37 on on layer 0, on the pocket PC 4 columns from key 0.
INSERT INTO till_template_keys (id, till_template_id, layer_num, key_num, function_num, data_id, key_text, fg_color, bg_color,
  border_color, font_name, font_size, font_attributes) VALUES
  (1, 1, 1, 16, 2, 1, 'Water', 0, 13421823, 0, 'Arial', 12, 0),
  (2, 1, 1, 17, 13, 0, 'Total', 0, 16777164, 0, 'Arial', 12, 0),
  (3, 1, 0, 37, 3, 1, 'Cash', 0, 13434828, 0, 'Arial', 12, 0),
  (4, 1, 1, 18, 2, 2, 'Coffee', 0, 13421823, 0, 'Arial', 12, 0),
  (5, 1, 1, 19, 2, 3, 'Sandwich', 0, 13421823, 0, 'Arial', 12, 0),
  (6, 1, 1, 20, 2, 4, 'Salad', 0, 13421823, 0, 'Arial', 12, 0),
  (7, 1, 1, 21, 9, 0, 'Quantity', 0, 16777215, 0, 'Arial', 12, 0),
  (8, 1, 1, 22, 109, 0, 'Void line', 0, 16764108, 0, 'Arial', 12, 0),
  (9, 1, 1, 23, 55, 1, 'Discount 10%', 0, 16777215, 0, 'Arial', 12, 0),
  (10, 1, 1, 24, 15, 0, 'Customer card', 0, 16777215, 0, 'Arial', 12, 0),
  (11, 1, 1, 25, 27, 1, 'Suspend', 0, 16777215, 0, 'Arial', 12, 0),
  (12, 1, 1, 26, 7, 2, 'Logout', 0, 14737632, 0, 'Arial', 10, 0),
  (13, 1, 1, 27, 7, 63, 'Drawer count', 0, 14737632, 0, 'Arial', 10, 0),
  (14, 1, 1, 28, 7, 80, 'Shift close', 0, 14737632, 0, 'Arial', 10, 0),
  (15, 1, 0, 38, 3, 2, 'Card', 0, 13434828, 0, 'Arial', 12, 0),
  (16, 2, 1, 0, 2, 1, 'Water', 0, 13421823, 0, 'Arial', 20, 0),
  (17, 2, 1, 1, 13, 0, 'Total', 0, 16777164, 0, 'Arial', 20, 0),
  (18, 2, 0, 0, 3, 1, 'Cash', 0, 13434828, 0, 'Arial', 20, 0);

-- Templates of the enhanced till types the tills form offers (Touchscreen 7, Handheld 9): a till is
-- offered the templates of its type, and a touch screen or handheld till needs one.
INSERT INTO till_templates (id, code, description, till_type, visibility_criteria_id, aspect_ratio) VALUES
  (3, 3, 'Touchscreen template', 7, 1, 1), (4, 4, 'Handheld template (enhanced)', 9, 1, 1);

-- The kinds of items a group category is for (a table and its group field): the groups combos of
-- articles and menus offer the groups of the categories meant for them.
INSERT INTO ad_item_types (id, description, table_name, field_name) VALUES
  (1, 'Articles group A', 'ARTICLES', 'GROUP_A_ID'), (2, 'Articles group B', 'ARTICLES', 'GROUP_B_ID'),
  (3, 'Articles group C', 'ARTICLES', 'GROUP_C_ID'), (4, 'Articles group D', 'ARTICLES', 'GROUP_D_ID'),
  (5, 'Menus group A', 'MENUS', 'GROUP_A_ID'), (6, 'Menus group B', 'MENUS', 'GROUP_B_ID'),
  (7, 'Menus group C', 'MENUS', 'GROUP_C_ID'), (8, 'Menus group D', 'MENUS', 'GROUP_D_ID');

-- The media types of the distribution groups (ids as the Admin's DistributionMediaTypeEnum: 1 image, 2 video,
-- 3 file): the Distribution groups form's Media type combo, which a group needs, offers them.
INSERT INTO ad_media_type (id, code, description) VALUES (1, '1', 'Image'), (2, '2', 'Video'), (3, '3', 'File');

-- The program version (Directory.Build.props stamps it on every assembly): the central database's row
-- (till_id NULL), which the till compares with its own at start; the server adds its own row (-1) to snapshots.
INSERT INTO ad_versions (till_id, version) VALUES (NULL, '4.5.18.5008');
-- The RT printer plug-in's (053) one setup row, which its tab of the system parameters loads by ID and saves (with none,
-- what the tab saved was lost); its two flags as the tab shows them when there is no row.
INSERT INTO rt_setup (id, rt_financial_report_on_closing, rt_enable_double_invoice) VALUES (1, '1', '1');

SELECT sync_sequences();

-- Reports: what the reports read besides the till's sales, in the plainest form.
-- The system parameters' country (0: Other, as no country reads), which the article analysis reads as a number.
UPDATE system_parameters SET country = 0 WHERE id = 0;
-- Till 1's setup QR code, as the tills form stores it (the setup QR code report lists the tills that have one).
UPDATE tills SET last_qrcode = 'QUAVORIX@jhttp://127.0.0.1:9090;1;1', qrcode_connection_string = 'QUAVORIX@jhttp://127.0.0.1:9090',
  qrcode_computer_name = 'TILL1' WHERE id = 1;
-- An activity of operator 1 at till 1 (function key 9) when the database is made (the activity log report shows today's).
INSERT INTO activity_log (id, activity_timestamp, activity_type, function_code, operator_id, till_id) VALUES (1, CURRENT_TIMESTAMP, 1, 9, 1, 1);
SELECT sync_sequences();
-- A finished Admin session of operator 1 today (the hours detail report counts finished sessions).
INSERT INTO admin_usage_log (id, concurrent_abuse, login_timestamp, logout_timestamp, operator_id, terminal_name)
  VALUES (1, '0', CURRENT_DATE + TIME '08:00', CURRENT_DATE + TIME '12:00', 1, 'ADMIN');
SELECT sync_sequences();
-- Cost centre 10 of customer 1 (the cost centre analysis lists the sales to its customers' cards).
INSERT INTO cost_centers (id, code, description, is_valid, visibility_criteria_id) VALUES (1, '10', 'Cost centre 10', 1, 1);
UPDATE customers SET cost_center_id = 1 WHERE id = 1;

-- reports 098-115 and plug-in reports
-- 066 reserved prizes: points campaign 1 offers article 1 for 10 points; customer 1's card (100) has reserved it.
INSERT INTO point_campaigns (id, code, description, is_valid, point_validity_days, visibility_criteria_id) VALUES (1, 'PC1', 'Points campaign 1', 1, 365, 1);
INSERT INTO point_campaign_prizes (id, article_id, point_campaign_id, points_price, price) VALUES (1, 1, 1, 10, 0);
INSERT INTO point_prize_reservations (id, card_num, collection_date, point_campaign_prize_id, reservation_date) VALUES (1, '100', NULL, 1, '2026-01-01');
-- 098 key placeholders: placeholder 1 turns into Water (function 2, article 1) on shop 1's keys on 2020-01-01 (with no expiry date a conversion holds on its own day).
INSERT INTO key_placeholders (id, code, description, visibility_criteria_id) VALUES (1, 'PH1', 'Placeholder 1', 1);
INSERT INTO placeholder_conv_groups (id, shop_id) VALUES (1, 1);
INSERT INTO placeholder_conv_items (id, button_name, conversion_date, function_num, data_id, key_placeholder_id, placeholder_conv_group_id, touch_key_text) VALUES (1, 'Water', '2020-01-01', 2, 1, 1, 1, 'Water');
-- 100 money on the fly: customer 2, a prepaid card (type 2) whose balance the database keeps (25.00 cash).
INSERT INTO customers (id, code, description, card_num, card_type, balance_on_card, prepay_balance_cash, prepay_balance_voucher, prepay_balance_bonus, is_valid, visibility_criteria_id) VALUES (2, '2', 'Customer 2', '200', 2, 0, 25, 0, 0, 1, 1);
SELECT sync_sequences();
-- Withdrawal 1 (bank deposit) and 50.00 in cash taken from till 1 today (the withdrawal report lists the day's).
INSERT INTO withdrawals (id, code, comment_required, description, withdrawal_type) VALUES (1, 1, 0, 'Bank deposit', 1);
-- Its payment: cash, as the withdrawals form stores it (cash's payment type, the currency the form fills in; no voucher or details).
INSERT INTO withdrawal_items (id, currency_id, insert_details, payment_id, payment_type, withdrawal_id) VALUES (1, 1, 0, 1, 1, 1);
INSERT INTO withdrawal_transactions (id, amount, bookkeeping_date, comment_text, currency, currency_ratio, operator_id, shop_id, till_id,
  withdrawal_date, withdrawal_id, withdrawal_num, withdrawal_type)
  VALUES (1, 50, CURRENT_DATE, 'Bank', 'EUR', 1, 1, 1, 1, CURRENT_DATE + TIME '10:00', 1, 1, 1);
INSERT INTO withdrawal_trans_items (id, payment_id, payment_type, quantity, total_amount, value, withdrawal_trans_id) VALUES (1, 1, 1, 1, 50, 50, 1);
SELECT sync_sequences();
-- Article causal 1: an article offered to the guest (causal type 1), which the till's offer keys apply.
INSERT INTO article_causals (id, causal_type, code, description, in_vat_report, print_coupon, send_to_prodcenter) VALUES (1, 1, 1, 'Offered', 0, 0, 0);
SELECT sync_sequences();
-- Drink dispenser 1 and an error it reported today (the drink dispenser report lists a dispenser's errors).
INSERT INTO drink_dispensers (id, can_disable, code, description) VALUES (1, 0, '1', 'Dispenser 1');
INSERT INTO drink_dispenser_errors (id, dispenser_article_code, dispenser_operator_code, drink_dispenser_id, error_date, error_type, quantity)
  VALUES (1, 10, 1, 1, CURRENT_DATE + TIME '09:00', 1, 1);
SELECT sync_sequences();

-- reports 088-097
-- 091 deleted transactions: sale 1 of till 1 today (1.50), resumed and deleted whole by operator 1 (delete_type 1).
-- Sales 1 and 2 stand early in the day, before the till's own (the server rebuilds a till's counters from its latest sale).
INSERT INTO transactions (id, bookkeeping_date, trans_date, trans_num, shop_id, till_id, operator_id, pricelevel_id, total_amount, currency, currency_ratio,
  delete_operator_id, delete_timestamp, delete_type)
  VALUES (9001, CURRENT_DATE, CURRENT_DATE + TIME '00:02', 1, 1, 1, 1, 1, 1.50, 'EUR', 1, 1, CURRENT_DATE + TIME '00:03', 1);
-- 097 invoices: sale 2 of till 1 today (1.50) issued as fiscal invoice 1 (till 1 has no invoice counter of its own).
INSERT INTO transactions (id, bookkeeping_date, trans_date, trans_num, shop_id, till_id, operator_id, pricelevel_id, total_amount, currency, currency_ratio,
  fiscal_invoice, invoice_date)
  VALUES (9002, CURRENT_DATE, CURRENT_DATE + TIME '00:04', 2, 1, 1, 1, 1, 1.50, 'EUR', 1, '1', CURRENT_DATE + TIME '00:04');
-- 092 drawer count: operator 1's shift (level 6) at till 1, closed today with its final count (50.00 in cash: one note of 50, note amount 1).
INSERT INTO closings (id, bookkeeping_date, opening_date, closing_date, closing_level, closing_num, closing_type, operator_id, shop_id, till_id)
  VALUES (1, CURRENT_DATE, CURRENT_DATE + TIME '07:00', CURRENT_DATE + TIME '08:00', 6, 1, 2, 1, 1, 1);
INSERT INTO drawer_counts (id, closing_id, is_init_drawer_count, operator_id, timestamp, counted_cash_amount, drawer_count_amount)
  VALUES (1, 1, 0, 1, CURRENT_DATE + TIME '08:00', 50, 50);
INSERT INTO drawer_count_items (id, count_ident, count_type, currency_id, drawer_count_id, quantity, value) VALUES (1, 1, 1, 1, 1, 1, 50);

-- reports: sales the till's plug-ins make
-- Till 1 sold today (sale 9001) menu 1 (a Coffee and a Sandwich, 3.50, paid cash) at table 1 of hall 1 to customer 1's card (100),
-- with a lunch subsidy of 1.00 and 5 points of campaign 1, billing delivery order 1 closed today, which operator 1 delivered
-- (menu, subsidy, tables, points balance, orders, order payments and drivers reports). At 00:01: the till's own sales of the day come
-- later, and the server rebuilds a till's counters from its latest sale.
INSERT INTO ond_order_types (id, code, description) VALUES (1, '1', 'Delivery');
INSERT INTO ond_transactions (id, guid, shop_id, order_type_id, status, customer_id, operator_id, deliver_operator_id, total_amount, order_datetime)
  VALUES (1, 'ORDER-1', 1, 1, 8, 1, 1, 1, 3.50, CURRENT_DATE + TIME '00:00');
INSERT INTO menus (id, code, description, is_valid, visibility_criteria_id, menu_type) VALUES (1, '1', 'Menu 1', 1, 1, 1);
INSERT INTO restaurant_halls (id, code, description, visibility_criteria_id, tab_num_font_size, floor_bitmap_zoom) VALUES (1, 1, 'Hall 1', 1, 12, 100);
INSERT INTO restaurant_tables (id, code, description, hall_id) VALUES (1, '1', 'Table 1', 1);
-- The hall designer draws a table from its elements: table 1 is one element of table icon 1 (a blank placeholder image).
INSERT INTO table_icons (id, bitmap_file, code, description, icon_type, transparent) VALUES (1, decode('iVBORw0KGgoAAAANSUhEUgAAAEAAAABAAQAAAACCEkxzAAAABGdBTUEAALGPC/xhBQAAACBjSFJNAAB6JgAAgIQAAPoAAACA6AAAdTAAAOpgAAA6mAAAF3CculE8AAAAAmJLR0QAAd2KE6QAAAAHdElNRQfqDBAKMgwHs7VWAAAAEklEQVQoz2P4DwUMo4xRBukMAOPT/hB1CzVqAAAAJXRFWHRkYXRlOmNyZWF0ZQAyMDI2LTEyLTE2VDEwOjUwOjEyKzAwOjAwDOT/4QAAACV0RVh0ZGF0ZTptb2RpZnkAMjAyNi0xMi0xNlQxMDo1MDoxMiswMDowMH25R10AAAAASUVORK5CYII=', 'base64'), 1, 'Table', 1, 0);
INSERT INTO tables_elements (id, icon_id, position_height, position_width, position_x, position_y, table_id) VALUES (1, 1, 64, 64, 100, 100, 1);
INSERT INTO subsidies (id, code, description, is_valid, visibility_criteria_id) VALUES (1, 1, 'Lunch subsidy', 1, 1);
INSERT INTO transactions (id, shop_id, till_id, operator_id, trans_num, card_num, currency, currency_ratio, guests_num, pricelevel_id, total_amount, trans_date, bookkeeping_date, ond_guid)
  VALUES (1, 1, 1, 1, 9001, '100', 'EUR', 1, 1, 1, 3.50, CURRENT_DATE + TIME '00:01', CURRENT_DATE, 'ORDER-1');
INSERT INTO trans_payments (transaction_id, payment_id, hash_code, amount, currency_ratio, operator_id, payment_timestamp) VALUES (1, 1, 'P1', 3.50, 1, 1, CURRENT_DATE + TIME '00:01');
INSERT INTO trans_menus (transaction_id, menu_id, qty, amount, hash_code, pricelevel_id, vat_id, vat_percent) VALUES (1, 1, 1, 3.50, 'M1', 1, 2, 10);
INSERT INTO trans_articles (transaction_id, article_id, menu_id, owner_hash_code, hash_code, qty_weight, price, pricelevel_id, vat_id, vat_percent) VALUES
  (1, 2, 1, 'M1', 'A1', 1, 1.20, 1, 2, 10),
  (1, 3, 1, 'M1', 'A2', 1, 2.30, 1, 2, 10);
INSERT INTO trans_tables (transaction_id, hall_num, table_num, bill_num, operator_id, opening_time) VALUES (1, 1, '1', 1, 1, CURRENT_DATE + TIME '00:00');
INSERT INTO trans_subsidies (transaction_id, subsidy_id, hash_code, num_subsidies, subsidy_amount) VALUES (1, 1, 'S1', 1, 1.00);
INSERT INTO trans_cards (transaction_id, customer_code, card_type, hash_code) VALUES (1, '1', 0, 'C1');
INSERT INTO trans_point_campaigns (transaction_id, point_campaign_id, points_card_num, points_gained, points_spent, points_balance, points_expiration_date, shop_code, till_code, trans_date)
  VALUES (1, 1, '100', 5, 0, 5, CURRENT_DATE + 365, '1', '1', CURRENT_DATE + TIME '00:01');
SELECT sync_sequences();

-- Supplement 1 (the supplements form): in menu 1 at price level 1 a Sandwich takes article 6, extra cheese (a
-- supplement article, sold only as one), for 0.50.
INSERT INTO articles (id, code, description, group_a_id, vat1_id, vat2_id, vat3_id, vat4_id, measure_unit_id, article_type, is_valid, visibility_criteria_id,
  is_addition, is_container, is_supplement) VALUES (6, '6', 'Extra cheese', 2, 2, 2, 2, 2, 1, 1, 1, 1, 0, 0, 1);
INSERT INTO supplements (id, menu_id, article_id, pricelevel_id, supplement_id, price) VALUES (1, 1, 3, 1, 6, 0.50);
SELECT sync_sequences();
