-- Seed data, plainest working form: what the Admin, the front-end server and the till read at
-- their start, and enough sale items for a sale. No licence row or key (ad_license_* stay empty).
-- Operator 1, password 1234: passwd holds Encryption.ComputeHash("1234", 1,
-- PBKDF2WithHmacSHA256_610000), i.e. Base64 of PBKDF2-HMAC-SHA256("1234" + U+0001 + "1", 16 salt
-- bytes 01..0F 11, 610000 rounds, 32 bytes) followed by the salt bytes.

INSERT INTO visibility_criteria (id, code, description) VALUES (1, 1, 'All');

-- language_id is Trl's hash of the language code: 'e'*256+'n' = 25966 (English).
INSERT INTO system_languages (language_id, enabled, main_language) VALUES (25966, 1, 1);

INSERT INTO system_parameters (id, num_decimals, optional_decimals, round_factor, pay_round_factor, pay_rounding_method,
  decimal_separator, thousand_separator, date_format, date_separator, time_format, time_separator,
  local_currency_description, system_currency_symbol, transaction_days, journal_days, ahead_download_days, auto_refresh)
VALUES (0, 2, 0, 0.01, 0.01, 1, '.', ',', 0, '.', 0, ':', 'EUR', '€', 365, 365, 7, 20);

INSERT INTO regions (id, code, description, num_decimals, optional_decimals, round_factor, pay_round_factor, pay_rounding_method,
  decimal_separator, thousand_separator, date_format, date_separator, time_format, time_separator,
  local_currency_description, local_currency_symbol, currency_ratio_numerator, currency_ratio_denumerator)
VALUES (1, 1, 'Region 1', 2, 0, 0.01, 0.01, 1, '.', ',', 0, '.', 0, ':', 'EUR', '€', 1, 1);

INSERT INTO locations (id, code, description, region_id) VALUES (1, 1, 'Location 1', 1);

INSERT INTO vats (id, code, description, vat_percent, visibility_criteria_id) VALUES
  (1, 1, 'VAT 22%', 22, 1),
  (2, 2, 'VAT 10%', 10, 1);

INSERT INTO shops (id, code, description, location_id, default_vat_id, is_open, primary_closing_type, secondary_closing_type, drawer_cheques_details, drawer_creditcards_details, drawer_filter_payments, initial_drawer_count_mandatory, end_of_day_offset) VALUES (1, 1, 'Shop 1', 1, 1, 1, 1, 0, 0, 1, 0, 0, 0);

-- tax_mode 2: VAT included (DbPricelevel.TaxingMode.IncludedVAT).
INSERT INTO pricelevels (id, code, description, global_pricelevel, visibility_criteria_id, tax_mode) VALUES (1, 1, 'Standard', 1, 1, 2);

-- template_type 3: journal (DbPrintoutTemplate.TemplateType.Journal); printer markup (BR, RTAB) as the printers decode it.
INSERT INTO printout_templates (id, code, description, template, template_type, increment_printcount, visibility_criteria_id) VALUES (1, 1, 'Journal',
'<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
<xsl:output method="html" version="4.0" indent="no"/>
<xsl:template match="/transaction">
<xsl:text>Transaction </xsl:text><xsl:value-of select="trans-num"/><xsl:text> </xsl:text><xsl:value-of select="trans-date"/><xsl:text> </xsl:text><xsl:value-of select="trans-time"/><BR/>
<xsl:for-each select="trans-item">
<xsl:value-of select="quantity"/><xsl:text> </xsl:text><xsl:value-of select="description"/><RTAB><xsl:value-of select="total-price"/></RTAB><BR/>
</xsl:for-each>
<xsl:text>Total</xsl:text><RTAB><xsl:value-of select="total"/></RTAB><BR/>
</xsl:template>
</xsl:stylesheet>', 3, 0, 1);

-- till_type 1: touch screen till; its closed transactions are written to the journal with template 1.
INSERT INTO tills (id, code, description, shop_id, till_type, enabled, default_pricelevel_id, journal_template_id) VALUES (1, 1, 'Till 1', 1, 1, 1, 1, 1);

INSERT INTO permission_profiles (id, code, description, access_level, visibility_criteria_id) VALUES (1, 1, 'Administrator', 9999, 1);
-- A missing permission row allows the function; ADMINACCESS is given explicitly.
INSERT INTO admin_permissions (id, permission_profile_id, function_name, permission) VALUES (1, 1, 'ADMINACCESS', 1);

INSERT INTO operators (id, code, description, passwd, permission_profile_id, enabled, language, visibility_criteria_id)
VALUES (1, 1, 'Administrator', 'CY4RbugXjnARK3uKxoQP+vwUxA6yBR6qkkLCjPKVHJcBAgMEBQYHCAkKCwwNDg8R', 1, 1, 25966, 1);

-- measure unit 1: pieces (DbArticle.StdMeasureUnitIds.Pieces).
INSERT INTO measure_units (id, code, description, num_decimals, is_valid, measure_unit_type, input_factor, max_value) VALUES (1, '1', 'Pieces', 0, 1, 1, 1, 999);

-- payment_type 1: cash; amount_input 1 (not paid): without a keyed amount it pays what is open.
INSERT INTO payments (id, code, description, payment_type, is_valid, open_drawer, amount_input) VALUES (1, 1, 'Cash', 1, 1, 1, 1);

INSERT INTO currencies (id, code, description, decimals, round_factor, payment_id) VALUES (1, 'EUR', 'Euro', 2, 0.01, 1);

INSERT INTO groups (id, code, description, visibility_criteria_id) VALUES
  (1, '1', 'Drinks', 1),
  (2, '2', 'Food', 1);

-- article_type 1: drawer and turnover; sale items (not additions, containers or supplements).
INSERT INTO articles (id, code, description, group_a_id, vat1_id, vat2_id, vat3_id, vat4_id, measure_unit_id, article_type, is_valid, visibility_criteria_id,
  is_addition, is_container, is_supplement) VALUES
  (1, '1', 'Water', 1, 1, 1, 1, 1, 1, 1, 1, 1, 0, 0, 0),
  (2, '2', 'Coffee', 1, 2, 2, 2, 2, 1, 1, 1, 1, 0, 0, 0),
  (3, '3', 'Sandwich', 2, 2, 2, 2, 2, 1, 1, 1, 1, 0, 0, 0),
  (4, '4', 'Salad', 2, 2, 2, 2, 2, 1, 1, 1, 1, 0, 0, 0);

-- EAN-13 barcode of the sandwich.
INSERT INTO barcodes (id, article_id, barcode) VALUES (1, 3, '8001234567897');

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
-- the 640x480 layout the till scales to its screen; colours are RGB numbers.
INSERT INTO till_templates (id, code, description, till_type, visibility_criteria_id) VALUES (1, 1, 'Till template 1', 1, 1);
INSERT INTO tilltpl_layer_parameters (id, till_template_id, layer_num, label, selling_list_x, selling_list_y, selling_list_width,
  selling_list_height) VALUES (1, 1, 0, 'Total', 10, 10, 300, 400), (2, 1, 1, 'Sale', 10, 10, 300, 400);
INSERT INTO tilltpl_enhanced_keys (id, till_template_id, layer_num, function_num, data_id, key_text, location_x, location_y,
  width, height, fg_color, bg_color, font_name, font_size) VALUES
  (1, 1, 1, 2, 1, 'Water', 330, 10, 140, 80, 0, 13421823, 'Arial', 12),
  (2, 1, 1, 13, 0, 'Total', 330, 100, 140, 80, 0, 16777164, 'Arial', 12),
  (3, 1, 0, 3, 1, 'Cash', 330, 10, 140, 80, 0, 13434828, 'Arial', 12);

-- Printout template 2: the bill (template_type 1), printed on till 1's receipt printer when a sale closes;
-- printer markup (BR, RTAB) as the printers decode it.
INSERT INTO printout_templates (id, code, description, template, template_type, increment_printcount, visibility_criteria_id) VALUES (2, 2, 'Bill',
'<xsl:stylesheet version="1.0" xmlns:xsl="http://www.w3.org/1999/XSL/Transform">
<xsl:output method="html" version="4.0" indent="no"/>
<xsl:template match="/transaction">
<xsl:text>Bill </xsl:text><xsl:value-of select="trans-num"/><xsl:text> </xsl:text><xsl:value-of select="trans-date"/><xsl:text> </xsl:text><xsl:value-of select="trans-time"/><BR/>
<xsl:for-each select="trans-item">
<xsl:value-of select="quantity"/><xsl:text> </xsl:text><xsl:value-of select="description"/><RTAB><xsl:value-of select="total-price"/></RTAB><BR/>
</xsl:for-each>
<xsl:text>Total</xsl:text><RTAB><xsl:value-of select="total"/></RTAB><BR/>
</xsl:template>
</xsl:stylesheet>', 1, 1, 1);
UPDATE tills SET till_template_id = 1, default_layer = 1, bill_template_id = 2 WHERE id = 1;

-- The kinds of items a group category is for (a table and its group field): the groups combos of
-- articles and menus offer the groups of the categories meant for them.
INSERT INTO ad_item_types (id, description, table_name, field_name) VALUES
  (1, 'Articles group A', 'ARTICLES', 'GROUP_A_ID'), (2, 'Articles group B', 'ARTICLES', 'GROUP_B_ID'),
  (3, 'Articles group C', 'ARTICLES', 'GROUP_C_ID'), (4, 'Articles group D', 'ARTICLES', 'GROUP_D_ID'),
  (5, 'Menus group A', 'MENUS', 'GROUP_A_ID'), (6, 'Menus group B', 'MENUS', 'GROUP_B_ID'),
  (7, 'Menus group C', 'MENUS', 'GROUP_C_ID'), (8, 'Menus group D', 'MENUS', 'GROUP_D_ID');

SELECT sync_sequences();
