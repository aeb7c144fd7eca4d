-- Central database schema (PostgreSQL): the tables and columns that the Admin, its plug-ins and
-- reports, the front-end server and the till read or write. Ids are integer as the code's int ids;
-- flags numeric(1) holding 0/1; amounts numeric; dates timestamp. Keys come from seq_<table>
-- through get_unique_key (01_dialect.sql); sync_sequences() at the end creates the sequences.

CREATE TABLE abc (
  id integer,
  buttons_grid_x integer,
  buttons_grid_y integer,
  code varchar(255),
  default_key_properties_id integer,
  description varchar(255),
  disabled_items_behavior integer,
  order_by integer,
  visibility_criteria_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE abc_areas (
  id integer,
  background_color integer,
  code varchar(255),
  default_abc_id integer,
  description varchar(255),
  draw_borders numeric(1),
  margin varchar(255),
  scroll_mode integer,
  visibility_criteria_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE abc_conversions (
  day_of_week integer,
  end_time timestamp,
  from_abc_id integer,
  shop_id integer,
  start_time timestamp,
  to_abc_id integer
);
CREATE TABLE abc_item_overrides (
  id integer,
  abc_desc varchar(255),
  abc_item_id integer,
  base_item_order integer,
  default_order integer,
  function_desc varchar(255),
  group_desc varchar(255),
  item_desc varchar(255),
  item_order integer,
  shop_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE abc_items (
  id integer,
  abc_id integer,
  data_id integer,
  data_id_lookup text,
  function_num integer,
  group_id integer,
  item_order integer,
  key_properties_id integer,
  valid_from timestamp,
  valid_to timestamp,
  PRIMARY KEY (id)
);
CREATE TABLE activity_log (
  id integer,
  activity_timestamp timestamp,
  activity_type integer,
  amount numeric(15,3),
  article_id integer,
  authenticated_user varchar(255),
  bill_num integer,
  function_code integer,
  hall_num integer,
  menu_id integer,
  notes1 text,
  notes2 text,
  operator_id integer,
  qty_weight numeric(15,3),
  secondary_operator_id integer,
  table_num varchar(255),
  till_id integer,
  transaction_guid varchar(255),
  transaction_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE ad_active_operators (
  last_refresh varchar(255),
  login_time timestamp(3),
  operator_id integer,
  till_id integer
);
CREATE TABLE ad_admins (
  id varchar(255),
  baseboard varchar(255),
  bios_sn varchar(255),
  cpu_sn varchar(255),
  date_registration varchar(255),
  date_submission varchar(255),
  date_update varchar(255),
  description varchar(255),
  domain varchar(255),
  enabled varchar(255),
  fingerprint varchar(255),
  hostname varchar(255),
  location varchar(255),
  machine_id varchar(255),
  otp varchar(255),
  registered varchar(255),
  soft_id varchar(255),
  status varchar(255),
  uuid varchar(255),
  PRIMARY KEY (id)
);
CREATE TABLE ad_connections_changes (
  id integer,
  client_identifier varchar(255),
  host varchar(255),
  port integer,
  protocol varchar(255),
  till_id integer,
  url varchar(255),
  PRIMARY KEY (id)
);
CREATE TABLE ad_db_versions (
  id integer,
  component varchar(100),
  execution_date_time timestamp,
  execution_error integer DEFAULT 0,
  skip_stmt integer DEFAULT 0,
  sql_chunk text,
  sql_execution_result text,
  version varchar(20),
  PRIMARY KEY (id)
);
CREATE TABLE ad_delta_modification_log (
  first_delta_sequence integer,
  is_delete numeric(1),
  last_delta_sequence integer,
  modification_sequence integer,
  record_id integer,
  table_name varchar(255)
);
CREATE TABLE ad_delta_parameters (
  ddb_retention_days integer,
  full_db_refresh_behavior integer,
  max_delta_records integer,
  start_minutes integer,
  stop_minutes integer
);
CREATE TABLE ad_delta_tables (
  additional_query_clause text,
  select_sql text,
  table_name varchar(255)
);
CREATE TABLE ad_delta_till_sequences (
  local_database_sequence integer,
  modification_sequence integer,
  till_id integer
);
-- The delta database's log: each insert, update and delete of a table that ad_delta_tables names
-- is logged with the row's id, is_delete 1 for a delete, and a rising modification_sequence; the
-- front-end server sends a till the rows logged after its last sequence. A row added to
-- ad_delta_tables starts the logging of its table.
CREATE SEQUENCE seq_ad_delta_modification_log;
CREATE FUNCTION ad_delta_log() RETURNS trigger LANGUAGE plpgsql AS $$
BEGIN
  IF TG_OP = 'DELETE' THEN
    INSERT INTO ad_delta_modification_log (table_name, record_id, is_delete, modification_sequence)
      VALUES (TG_TABLE_NAME, OLD.id, 1, nextval('seq_ad_delta_modification_log'));
  ELSE
    INSERT INTO ad_delta_modification_log (table_name, record_id, is_delete, modification_sequence)
      VALUES (TG_TABLE_NAME, NEW.id, 0, nextval('seq_ad_delta_modification_log'));
  END IF;
  RETURN NULL;
END $$;
CREATE FUNCTION ad_delta_tables_log() RETURNS trigger LANGUAGE plpgsql AS $$
BEGIN
  EXECUTE format('CREATE OR REPLACE TRIGGER ad_delta_log AFTER INSERT OR UPDATE OR DELETE ON %I FOR EACH ROW EXECUTE FUNCTION ad_delta_log()', NEW.table_name);
  RETURN NULL;
END $$;
CREATE TRIGGER ad_delta_tables_log AFTER INSERT ON ad_delta_tables FOR EACH ROW EXECUTE FUNCTION ad_delta_tables_log();
CREATE TABLE ad_interface_checks (
  next_checkpoint timestamp
);
CREATE TABLE ad_item_types (
  id integer,
  description varchar(255),
  field_name varchar(255),
  table_name varchar(255),
  PRIMARY KEY (id)
);
CREATE TABLE ad_license_archive (
  id integer,
  archived_timestamp timestamp,
  code_a varchar(255),
  code_b varchar(255),
  code_c varchar(255),
  PRIMARY KEY (id)
);
CREATE TABLE ad_license_archive46 (
  id integer,
  archived_timestamp timestamp,
  code_a varchar(255),
  code_b varchar(255),
  code_c varchar(255),
  PRIMARY KEY (id)
);
CREATE TABLE ad_license_det_shops (
  id integer,
  license_detail_id integer,
  shop_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE ad_license_det_shops46 (
  id integer,
  license_detail_id integer,
  shop_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE ad_license_det_tills (
  id integer,
  license_detail_id integer,
  till_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE ad_license_det_tills46 (
  id integer,
  license_detail_id integer,
  till_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE ad_license_details (
  id integer,
  extra_number integer,
  global_active numeric(1),
  is_global numeric(1),
  license_mode integer,
  module_description varchar(255),
  module_id varchar(255),
  num_tills integer,
  show_extra_number numeric(1),
  till_type_filter varchar(255),
  PRIMARY KEY (id)
);
CREATE TABLE ad_license_details46 (
  id integer,
  extra_number integer,
  global_active numeric(1),
  is_global numeric(1),
  license_mode integer,
  module_description varchar(255),
  module_id integer,
  num_tills integer,
  show_extra_number numeric(1),
  till_type_filter varchar(255),
  PRIMARY KEY (id)
);
CREATE TABLE ad_license_franchising (
  id integer,
  admin_licenses integer,
  franchisee_id varchar(255),
  PRIMARY KEY (id)
);
CREATE TABLE ad_license_info (
  id integer,
  admin_licenses integer,
  code_a varchar(255),
  code_b varchar(255),
  code_c varchar(255),
  customer_module numeric(1),
  demo_license numeric(1),
  eft_licenses integer,
  expiration_date timestamp,
  fingerprint_licenses integer,
  frontend_licenses integer,
  intf_drinkdisp numeric(1),
  intf_erp numeric(1),
  intf_hospital numeric(1),
  intf_hotel numeric(1),
  license_id integer,
  license_owner text,
  license_version text,
  loader_licenses integer,
  monitor_licenses integer,
  plugin_realtimestock numeric(1),
  promotion_module numeric(1),
  subsidy_module numeric(1),
  table_module numeric(1),
  ticketmgr_licenses integer,
  vending_licenses integer,
  wireless_licenses integer,
  PRIMARY KEY (id)
);
CREATE TABLE ad_license_info2 (
  id integer,
  admin_licenses integer,
  cardinfo_licenses integer,
  code_a varchar(255),
  code_b varchar(255),
  code_c varchar(255),
  demo_license numeric(1),
  expiration_date timestamp,
  frontend_licenses integer,
  license_id integer,
  license_owner text,
  license_version text,
  loader_licenses integer,
  monitor_licenses integer,
  vending_licenses integer,
  wireless_licenses integer,
  PRIMARY KEY (id)
);
CREATE TABLE ad_license_info46 (
  id integer,
  global_expiry_date timestamp,
  license_data text,
  license_id text,
  license_modules text,
  license_owner text,
  signature text,
  PRIMARY KEY (id)
);
CREATE TABLE ad_ls_commands (
  id integer,
  command_code varchar(255),
  command_description varchar(255),
  command_enabled numeric(1),
  PRIMARY KEY (id)
);
CREATE TABLE ad_media_type (
  id integer,
  code varchar(255),
  description varchar(255),
  PRIMARY KEY (id)
);
CREATE TABLE ad_report_parameters (
  id integer,
  description varchar(255),
  operator_id integer,
  parameters text,
  report_name varchar(255),
  PRIMARY KEY (id)
);
CREATE TABLE ad_sequences (
  currval integer,
  table_name varchar(255)
);
CREATE TABLE ad_service_configurations (
  id integer,
  configuration_data text,
  last_update_timestamp timestamp,
  server_name varchar(255),
  PRIMARY KEY (id)
);
CREATE TABLE ad_till_configurations (
  configuration_data text,
  last_update_timestamp timestamp,
  till_id integer
);
CREATE TABLE ad_till_execfunction (
  id integer,
  function_code integer,
  function_date timestamp,
  function_date2 varchar(255),
  parameters text,
  till_id integer,
  trans_num integer,
  PRIMARY KEY (id)
);
CREATE TABLE ad_till_ip_addresses (
  ip_address varchar(255),
  last_refresh varchar(255),
  port integer,
  till_id integer
);
CREATE TABLE ad_till_traces (
  id integer,
  compressed_file bytea,
  file_date timestamp,
  file_size integer,
  till_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE ad_till_update_status (
  last_package varchar(255),
  next_package varchar(255),
  next_package_active_date timestamp,
  next_package_complete numeric(1),
  stop_update_active numeric(1),
  till_id integer
);
CREATE TABLE ad_tillalive (
  invalid_transactions varchar(255),
  last_ping timestamp,
  offline_transactions varchar(255),
  till_id integer
);
CREATE TABLE ad_tmp_license (
  id integer,
  checkcode varchar(255),
  code_b varchar(255),
  is_valid numeric(1),
  timestamp timestamp,
  PRIMARY KEY (id)
);
CREATE TABLE ad_tmp_license46 (
  id integer,
  checkcode varchar(255),
  code_b varchar(255),
  is_valid numeric(1),
  timestamp timestamp,
  PRIMARY KEY (id)
);
CREATE TABLE ad_trans_deleted (
  delete_operator_id integer,
  delete_timestamp timestamp,
  retry integer,
  till_id integer,
  transaction_id integer
);
CREATE TABLE ad_versions (
  terminal_version varchar(20),
  till_id integer,
  version varchar(20)
);
CREATE TABLE ad_visibility_filter (
  filter varchar(255),
  full_visibility_id integer,
  shop_id integer
);
CREATE TABLE ad_withdrawal_trans_deleted (
  delete_operator_id integer,
  delete_timestamp timestamp,
  retry integer,
  till_id integer,
  withdrawal_trans_id integer
);
CREATE TABLE ad_zmenu_license (
  id integer,
  PRIMARY KEY (id)
);
CREATE TABLE ad_zmenu_modules (
  module_id varchar(255),
  module_qty integer
);
CREATE TABLE additional_parameters (
  id integer,
  reports_logo bytea,
  PRIMARY KEY (id)
);
CREATE TABLE additions (
  addition_type integer,
  application_date timestamp,
  article_id integer
);
CREATE TABLE additions_parameters (
  id integer,
  additions_to_bottom numeric(1),
  supplements_to_bottom numeric(1),
  PRIMARY KEY (id)
);
CREATE TABLE admin_configuration_log (
  id integer,
  configuration_data text,
  last_update_timestamp timestamp,
  terminal_name varchar(255),
  PRIMARY KEY (id)
);
CREATE TABLE admin_modification_fields (
  admin_modification_log_id integer,
  field_name varchar(255),
  new_value text,
  old_value text
);
CREATE TABLE admin_modification_log (
  id integer,
  authenticated_user varchar(255),
  operation integer,
  operation_timestamp timestamp,
  operator_id integer,
  table_name varchar(255),
  terminal_name varchar(255),
  PRIMARY KEY (id)
);
CREATE TABLE admin_permissions (
  id integer,
  function_name varchar(255),
  permission integer,
  permission_profile_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE admin_usage_log (
  id integer,
  authenticated_user varchar(255),
  concurrent_abuse varchar(255),
  login_timestamp timestamp,
  logout_timestamp timestamp,
  operator_id integer,
  terminal_name varchar(255),
  version varchar(50),
  windows_username varchar(255),
  PRIMARY KEY (id)
);
CREATE TABLE all_tills (
  id integer,
  code varchar(20),
  description varchar(255),
  shop_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE app_art_per_shop_visible (
  article_id integer,
  shop_id integer,
  visible_to_app numeric(1),
  visible_to_app_ta numeric(1)
);
CREATE TABLE app_extraemail (
  id integer,
  email varchar(255),
  PRIMARY KEY (id)
);
CREATE TABLE app_order_addressandinvoice (
  company_address varchar(255),
  company_city varchar(255),
  company_civic varchar(255),
  company_name varchar(255),
  company_province varchar(255),
  company_vatcode varchar(255),
  customer_address varchar(255),
  customer_bellname varchar(255),
  customer_city varchar(255),
  customer_civic varchar(255),
  customer_firstname varchar(255),
  customer_floor varchar(255),
  customer_internal varchar(255),
  customer_lastname varchar(255),
  customer_note text,
  customer_phone varchar(255),
  customer_stair varchar(255),
  order_id integer
);
CREATE TABLE app_order_items (
  id integer,
  article_id integer,
  order_id integer,
  order_item_level integer,
  parent_item_id integer,
  quantity numeric(15,3),
  unit_price numeric(15,3),
  PRIMARY KEY (id)
);
CREATE TABLE app_order_promotions (
  barcode varchar(255),
  couponcode varchar(255),
  discount_amount numeric(15,3),
  discount_percent numeric(15,3),
  order_id integer,
  promotion_code varchar(255)
);
CREATE TABLE app_orders (
  id integer,
  creation_date timestamp,
  customer_id integer,
  delivery_date timestamp,
  hall_num integer,
  lock_guid varchar(255),
  lock_till_id integer,
  lock_timestamp timestamp,
  order_is_paid integer,
  order_state integer,
  payment_code integer,
  payment_date timestamp,
  payment_transaction_id varchar(255),
  paypal_token text,
  print_invoice numeric(1),
  shop_id integer,
  table_num integer,
  till_notified integer,
  total_amount numeric(15,3),
  verification_code varchar(255),
  PRIMARY KEY (id)
);
CREATE TABLE app_parameters (
  id integer,
  ancard_card_description varchar(255),
  ancard_company_id integer,
  ancard_custype_id integer,
  app_help_text text,
  app_order_endpoint varchar(255),
  article_comment_id integer,
  check_till_alive numeric(1),
  close_creditcard_id integer,
  close_payment_id integer,
  days_per_order integer,
  default_cost_center_id integer,
  default_eula_shop_owner_id integer,
  eula_accept_all_default_set numeric(1),
  fidelity_customer_type_id integer,
  new_card_len integer,
  new_card_start integer,
  new_card_stop integer,
  order_discount_promo_id integer,
  orders_operator_id integer,
  oww_portal_path varchar(255),
  oww_portal_path_anagr varchar(255),
  polls_trn_shop_id integer,
  polls_trn_till_id integer,
  portal_trn_shop_id integer,
  portal_trn_till_id integer,
  pts_on_registration integer,
  pts_reg_point_campaign_id integer,
  reg_link_validity_hours integer,
  registration_limit_hour integer,
  use_paypal_sandbox numeric(1),
  PRIMARY KEY (id)
);
CREATE TABLE app_prize_catalogue (
  id integer,
  bitmap_file bytea,
  file_crc integer,
  info_text text,
  points_needed numeric(15,3),
  promotion_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE app_shop_menus (
  code varchar(255),
  image_data bytea,
  shop_id integer
);
CREATE TABLE art_prodcenter_overrides (
  article_id integer,
  from_prod_center_id integer,
  production_center_id integer,
  shop_id integer
);
CREATE TABLE article_auto_additions (
  id integer,
  addition_article_id integer,
  article_id integer,
  order_num integer,
  pricelevel_group_id integer,
  pricelevel_id integer,
  qty_weight numeric(15,3),
  PRIMARY KEY (id)
);
CREATE TABLE article_causals (
  id integer,
  causal_type integer,
  code integer,
  description varchar(255),
  in_vat_report numeric(1),
  print_coupon numeric(1),
  send_to_prodcenter numeric(1),
  PRIMARY KEY (id)
);
CREATE TABLE article_conversions (
  conversion_date timestamp,
  from_article_id integer,
  shop_id integer,
  to_article_id integer,
  touch_key_text text
);
CREATE TABLE article_custom_labels (
  article_id integer,
  label_id integer
);
CREATE TABLE article_distributed_group (
  id integer,
  article_id integer,
  assigned_filename varchar(255),
  distribution_group_id integer,
  file_crc integer,
  file_size bigint,
  is_default numeric(1),
  is_valid numeric(1),
  original_filename varchar(255),
  PRIMARY KEY (id)
);
CREATE TABLE article_images (
  id integer,
  article_id integer,
  bitmap_file bytea,
  file_crc integer,
  image_number integer,
  PRIMARY KEY (id)
);
CREATE TABLE article_kiosk_shops (
  id integer,
  article_id integer,
  kiosk_visible numeric(1),
  shop_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE article_popup_layers (
  id integer,
  article_id integer,
  max_quantity integer,
  min_quantity integer,
  order_num integer,
  popup_layer_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE article_sco_shops (
  id integer,
  article_id integer,
  sco_visible numeric(1),
  shop_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE article_swaps (
  article_id integer,
  swap_article_id integer
);
CREATE TABLE article_vat_overrides (
  id integer,
  article_id integer,
  country integer,
  region_id integer,
  state integer,
  vat1_id integer,
  vat2_id integer,
  vat3_id integer,
  vat4_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE articles (
  id integer,
  abc_group_id integer,
  approve_price_change numeric(1),
  article varchar(255),
  article_type integer,
  barcode_tare numeric(1),
  can_swap numeric(1),
  code varchar(255),
  course_id integer,
  description varchar(255),
  discount_supplement_behaviour integer,
  enable_barcode_price_qty numeric(1),
  fastcode varchar(255),
  group_a_id integer,
  group_b_id integer,
  group_c_id integer,
  group_d_id integer,
  group_e_id integer,
  group_f_id integer,
  group_renranix_id integer,
  hide_desc_in_abc_area numeric(1),
  image_position integer,
  is_addition numeric(1),
  is_container numeric(1),
  is_supplement numeric(1),
  is_valid numeric(1),
  link_uom_to_owner numeric(1),
  lunch_value numeric(15,3),
  measure_unit integer,
  measure_unit_id integer,
  no_price_change numeric(1),
  no_service numeric(1),
  non_food numeric(1),
  not_printed numeric(1),
  not_returnable numeric(1),
  notes1 text,
  notes2 text,
  notes3 text,
  ond_is_for_delivery numeric(1),
  ond_is_for_dine_in numeric(1),
  ond_is_for_take_away numeric(1),
  prepay_mode integer,
  print_coupon numeric(1),
  printout_notes text,
  promotions_behaviour numeric(1),
  prompt_price numeric(1),
  reference_formula varchar(255),
  reference_price numeric(15,3),
  rf_substitution_group_id integer,
  short_description varchar(255),
  show_image_in_keys numeric(1),
  subsidy_group_id integer,
  tare numeric(15,3),
  uom_group_id integer,
  valid_from timestamp,
  valid_to timestamp,
  vat1_id integer,
  vat2_id integer,
  vat3_id integer,
  vat4_id integer,
  visibility_criteria_id integer,
  zensaro_article_order integer,
  zensaro_description varchar(255),
  PRIMARY KEY (id)
);
CREATE TABLE articles_art_containers (
  article_id integer
);
CREATE TABLE articles_featureslists (
  article_id integer,
  shop_id integer
);
CREATE TABLE articles_impexp_map (
  id integer,
  code varchar(255),
  description varchar(255),
  has_header numeric(1),
  PRIMARY KEY (id)
);
CREATE TABLE articles_impexp_map_fields (
  articles_mapping_id integer,
  default_value varchar(255),
  dest_field_name varchar(255),
  dest_table_name varchar(255),
  reference_field varchar(255),
  reference_table varchar(255),
  reference_value numeric(15,3),
  src_column integer
);
CREATE TABLE articles_prod_centers (
  article_id integer,
  production_center_id integer
);
CREATE TABLE articles_usage (
  article_id integer,
  shop_id integer,
  usage_timestamp timestamp
);
CREATE TABLE assortments (
  id integer,
  article_id integer,
  date_from timestamp,
  date_to timestamp,
  is_default numeric(1),
  is_valid numeric(1),
  menu_id integer,
  shop_id integer
);
CREATE TABLE ast_assort_articles (
  article_id integer,
  ast_assortment_id integer,
  date_from timestamp,
  date_to timestamp
);
CREATE TABLE ast_assortments (
  id integer,
  PRIMARY KEY (id)
);
CREATE TABLE ast_shop_assortments (
  ast_assortment_id integer,
  shop_id integer
);
CREATE TABLE audit_log (
  id integer,
  activity_code varchar(255),
  activity_description varchar(255),
  activity_note varchar(255),
  activity_type varchar(255),
  authenticated_user varchar(255),
  client_log_id integer,
  client_system_code varchar(255),
  creation_timestamp timestamp,
  is_first_signature text,
  operator_id integer,
  previous_signature text,
  signature text,
  signature_extract text,
  signed_token text,
  software_version varchar(255),
  till_id integer,
  trans_date timestamp,
  trans_num integer,
  transaction_id bigint,
  PRIMARY KEY (id)
);
CREATE TABLE badge_decodes (
  id integer,
  barcode_card numeric(1),
  code varchar(255),
  decoding_description text,
  description varchar(255),
  id1_start varchar(255),
  id1_string varchar(255),
  id2_start varchar(255),
  id2_string varchar(255),
  id3_start varchar(255),
  id3_string varchar(255),
  segment1_length integer,
  segment1_start varchar(255),
  segment2_length integer,
  segment2_start varchar(255),
  segment3_length integer,
  segment3_start varchar(255),
  track_length integer,
  use_track integer,
  visibility_criteria_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE barcodes (
  id integer,
  article_code varchar(255),
  article_id integer,
  barcode varchar(255),
  price numeric(15,3),
  quantity numeric(15,3),
  uom_unit_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE bitmaps (
  id integer,
  bitmap_file bytea,
  button_image numeric(1),
  code varchar(255),
  description varchar(255),
  file_crc varchar(255),
  force_transmission numeric(1),
  layer_image numeric(1),
  transparent numeric(1),
  PRIMARY KEY (id)
);
CREATE TABLE card_plevel_conversions (
  badge_decode_id integer,
  card_pricelevel_code varchar(255),
  company_id integer,
  pricelevel_id integer
);
CREATE TABLE cashflow_extras (
  id integer,
  cashflow_id integer,
  end_bookkeeping timestamp,
  gross_amount numeric(15,3),
  gross_amount_no_revs numeric(15,3),
  start_bookkeeping timestamp,
  PRIMARY KEY (id)
);
CREATE TABLE cashflow_signatures (
  id integer,
  cashflow_id integer,
  is_first_signature text,
  previous_signature text,
  previous_signature_id integer,
  signature text,
  signed_token text,
  PRIMARY KEY (id)
);
CREATE TABLE cashflow_vats (
  id integer,
  cashflow_extra_id integer,
  cashflow_id integer,
  gross_amount numeric(15,3),
  net_amount numeric(15,3),
  tax_mode integer,
  vat_amount numeric(15,3),
  vat_percent numeric(18,6),
  PRIMARY KEY (id)
);
CREATE TABLE cashflows (
  id integer,
  cashflow_date timestamp,
  cashflow_num integer,
  cashflow_type integer,
  end_bookkeeping timestamp,
  exercise_cashflow_id integer,
  gross_amount numeric(15,3),
  gross_amount_abs numeric(15,3),
  gross_amount_no_revs numeric(15,3),
  shop_id integer,
  start_bookkeeping timestamp,
  total_gross_amount numeric(15,3),
  total_gross_amount_abs numeric(15,3),
  total_gross_amount_no_revs numeric(15,3),
  PRIMARY KEY (id)
);
CREATE TABLE cc_loyalty_barcodes (
  id integer,
  barcode varchar(255),
  card_num varchar(50),
  is_used numeric(1),
  PRIMARY KEY (id)
);
CREATE TABLE cheques (
  id integer,
  description varchar(255),
  PRIMARY KEY (id)
);
CREATE TABLE closings (
  id integer,
  bookkeeping_date timestamp,
  closing_date timestamp,
  closing_level integer,
  closing_num integer,
  closing_type integer,
  drawer_used integer,
  fiscal_bills_printed integer,
  fiscal_closing_num integer,
  fiscal_collected_amount numeric(15,3),
  fiscal_discounts_amount numeric(15,3),
  fiscal_journal_closings_avail integer,
  fiscal_journal_lines_avail integer,
  fiscal_non_collected_amount numeric(15,3),
  fiscal_printer_serial_num varchar(255),
  fiscal_refunds_amount numeric(15,3),
  fiscal_return_amount numeric(15,3),
  fiscal_return_transnum integer,
  fiscal_turnover_amount numeric(15,3),
  forced_close numeric(1),
  grand_num_transactions integer,
  grand_refunds_amount numeric(15,3),
  grand_turnover_amount numeric(15,3),
  is_fake_closing_date numeric(1),
  opening_date timestamp,
  operator_id integer,
  shop_id integer,
  till_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE comments (
  id integer,
  abc_group_id integer,
  code integer,
  description varchar(255),
  editable numeric(1),
  print_text numeric(1),
  save_comment numeric(1),
  visibility_criteria_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE companies (
  id integer,
  address1 varchar(255),
  address2 varchar(255),
  address3 varchar(255),
  code varchar(255),
  description varchar(255),
  email_address varchar(255),
  fiscal_code varchar(255),
  fiscal_vat_number varchar(255),
  notes1 text,
  notes2 text,
  notes3 text,
  url varchar(255),
  visibility_criteria_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE concept_stores (
  id integer,
  code varchar(255),
  description varchar(255),
  obrolix_channel_group varchar(255),
  obrolix_gift_causal_id integer,
  obrolix_ws_profiles integer,
  zensaro_cash_payment_id integer,
  zensaro_ccard_payment_id integer,
  zensaro_cheque_payment_id integer,
  zensaro_creditcard_id integer,
  zensaro_debitor_payment_id integer,
  zensaro_topup_payment_id integer,
  zensaro_voucher_id integer,
  zensaro_voucher_payment_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE consolidated_cust_balances (
  balance_timestamp timestamp,
  customer_id integer
);
CREATE TABLE cost_centers (
  id integer,
  code varchar(255),
  description varchar(255),
  is_valid numeric(1),
  notes1 text,
  visibility_criteria_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE coupons_white_list (
  activation_date timestamp,
  amount numeric(15,3),
  coupon_code varchar(255),
  expiry_date timestamp,
  shop_id integer,
  status integer,
  status_timestamp timestamp
);
CREATE TABLE courses (
  id integer,
  called varchar(255),
  caller_text text,
  course_order integer,
  immediate_print numeric(1),
  indicator_text text,
  PRIMARY KEY (id)
);
CREATE TABLE credit_cards (
  id integer,
  card_name_ident varchar(255),
  card_number_ident varchar(255),
  code integer,
  commission_percent numeric(18,6),
  description varchar(255),
  is_debit_card numeric(1),
  manual_authorization numeric(1),
  visibility_criteria_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE currencies (
  id integer,
  amount_value1 integer,
  amount_value2 integer,
  amount_value3 integer,
  amount_value4 integer,
  change_given numeric(1),
  code varchar(255),
  decimals integer,
  description varchar(255),
  payment_id integer,
  prepay_value1 integer,
  prepay_value2 integer,
  prepay_value3 integer,
  prepay_value4 integer,
  print_on_bill numeric(1),
  round_factor numeric(18,6),
  rounding_method integer,
  use_second_drawer numeric(1),
  PRIMARY KEY (id)
);
CREATE TABLE currency_denominations (
  id integer,
  amount numeric(15,3),
  currency_id varchar(255),
  PRIMARY KEY (id)
);
CREATE TABLE currency_params_overrides (
  id integer,
  change_given numeric(1),
  currency_id varchar(255),
  decimals integer,
  payment_id integer,
  print_on_bill numeric(1),
  region_id integer,
  round_factor numeric(18,6),
  rounding_method integer,
  shop_id integer,
  use_second_drawer numeric(1),
  PRIMARY KEY (id)
);
CREATE TABLE currency_rates (
  id integer,
  change numeric(15,3),
  currency_id integer,
  local_value numeric(15,3),
  valid_from timestamp,
  visibility_criteria_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE custextsearch_fieldnames (
  id integer,
  description varchar(255),
  PRIMARY KEY (id)
);
CREATE TABLE custextsearch_fieldstoshow (
  id integer,
  field_description varchar(255),
  field_identifier varchar(255),
  mandatory_search numeric(1),
  order_num integer,
  search_field integer,
  search_field_name varchar(255),
  search_field_name_id integer,
  show_field numeric(1),
  PRIMARY KEY (id)
);
CREATE TABLE custom_attr_cases (
  id integer,
  code varchar(255),
  description varchar(255),
  PRIMARY KEY (id)
);
CREATE TABLE custom_attr_cases_data (
  custom_attr_cases_id integer,
  custom_attribute_id integer,
  custom_attribute_value varchar(255)
);
CREATE TABLE custom_attr_categories (
  id integer,
  code varchar(255),
  description varchar(255),
  is_printable numeric(1),
  is_system numeric(1),
  PRIMARY KEY (id)
);
CREATE TABLE custom_attr_data (
  id integer,
  article_id integer,
  attribute_name varchar(255),
  attribute_type integer,
  custom_attribute_id integer,
  custom_attribute_value varchar(255),
  customer_id integer,
  menu_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE custom_attr_data_lists (
  id integer,
  value numeric(15,3),
  PRIMARY KEY (id)
);
CREATE TABLE custom_attr_data_values (
  custom_attr_data_id integer,
  custom_attr_list_value_id integer
);
CREATE TABLE custom_attr_images (
  id integer,
  bitmap_file bytea,
  custom_attribute_id integer,
  file_crc integer,
  image_number integer,
  PRIMARY KEY (id)
);
CREATE TABLE custom_attr_list_values (
  id integer,
  custom_attribute_id integer,
  value varchar(255),
  PRIMARY KEY (id)
);
CREATE TABLE custom_attributes (
  id integer,
  attribute_name varchar(255),
  attribute_type integer,
  attribute_value varchar(255),
  category_id integer,
  short_attribute_name varchar(255),
  PRIMARY KEY (id)
);
CREATE TABLE custom_labels (
  id integer,
  code varchar(255),
  description varchar(255),
  PRIMARY KEY (id)
);
CREATE TABLE customer_additional_cards (
  id integer,
  card_num varchar(50),
  customer_id integer,
  valid_to timestamp,
  PRIMARY KEY (id)
);
CREATE TABLE customer_links (
  id integer,
  ancestor_id integer,
  descendant_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE customer_search_fields (
  id integer,
  description varchar(255),
  PRIMARY KEY (id)
);
CREATE TABLE customer_show_fields (
  id integer,
  field_description varchar(255),
  field_identifier varchar(255),
  mandatory_search numeric(1),
  order_num integer,
  search_field integer,
  search_field_name_id integer,
  show_field numeric(1),
  PRIMARY KEY (id)
);
CREATE TABLE customer_subsidies (
  id integer,
  customer_id integer,
  priority integer,
  subsidy_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE customer_types (
  id integer,
  ancard_card_description varchar(255),
  ancard_company_id integer,
  ancard_message text,
  ancard_show_length integer,
  ancard_validity_days integer,
  code varchar(255),
  description varchar(255),
  is_ancard_enable numeric(1),
  PRIMARY KEY (id)
);
CREATE TABLE customers (
  id integer,
  abc_group_id integer,
  ancard_activation_date timestamp,
  anniversary timestamp,
  balance_on_card numeric(1),
  billing_address varchar(255),
  billing_city varchar(255),
  billing_description varchar(255),
  billing_zip_code varchar(255),
  c_o varchar(255),
  card_num varchar(50),
  card_type integer,
  category varchar(255),
  city varchar(255),
  code varchar(255),
  company_id integer,
  cost_center_id integer,
  country varchar(255),
  creation_date timestamp,
  credit_balance numeric(15,3) DEFAULT 0,
  credit_limit numeric(15,3),
  credit_payment_id integer,
  credit_pricelevel_id integer,
  delivery_shop_id integer,
  description varchar(255),
  email varchar(255),
  fax varchar(255),
  first_name varchar(255),
  first_transaction_date timestamp,
  fiscal_code varchar(255),
  fiscal_vat_number varchar(255),
  identification_pricelevel_id integer,
  intermediarycode varchar(255),
  is_loyalty numeric(1) DEFAULT 0,
  is_valid numeric(1),
  is_zensaro_valid numeric(1),
  language integer,
  last_transaction_date timestamp,
  macro_id integer,
  nation varchar(255),
  no_manual_input numeric(1),
  notes1 text,
  notes2 text,
  notes3 text,
  notes4 text,
  original_card_type integer,
  other_infos text,
  pec varchar(255),
  phone varchar(255),
  prepay_balance_bonus numeric(15,3) DEFAULT 0,
  prepay_balance_cash numeric(15,3) DEFAULT 0,
  prepay_balance_voucher numeric(15,3) DEFAULT 0,
  prepay_balance_warning numeric(15,3),
  prepay_limit_high varchar(255),
  prepay_limit_low varchar(255),
  prepay_mode integer,
  prepay_payment_id integer,
  prepay_pricelevel_id integer,
  prepay_recharge_vat numeric(15,3),
  street varchar(255),
  subsidy_id integer,
  title varchar(255),
  url varchar(255),
  valid_from timestamp,
  valid_to timestamp,
  visibility_criteria_id integer,
  voucher_balance_vat_id integer,
  zip_code varchar(255),
  password varchar(255),
  PRIMARY KEY (id)
);
CREATE TABLE customers_no_card (
  id integer,
  balance_on_card numeric(15,3),
  is_valid numeric(1),
  no_manual_input numeric(1),
  PRIMARY KEY (id)
);
CREATE TABLE customers_usage (
  customer_id integer,
  shop_id integer,
  usage_timestamp timestamp
);
CREATE TABLE customized_reports (
  id integer,
  description varchar(255),
  report text,
  report_name varchar(255),
  PRIMARY KEY (id)
);
CREATE TABLE decorative_elements (
  id integer,
  hall_id integer,
  icon_id integer,
  is_pattern numeric(1),
  position_height integer,
  position_width integer,
  position_x integer,
  position_y integer,
  PRIMARY KEY (id)
);
CREATE TABLE device_health_status (
  id integer,
  device_name varchar(255),
  device_status integer,
  device_type varchar(255),
  health_status_code varchar(255),
  health_status_description text,
  health_status_timestamp timestamp,
  till_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE device_health_status_log (
  id integer,
  device_name varchar(255),
  device_status integer,
  device_type varchar(255),
  health_status_code varchar(255),
  health_status_description text,
  health_status_timestamp timestamp,
  till_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE digital_payments (
  id integer,
  code varchar(255),
  description varchar(255),
  payment_id integer,
  prepay_recharge_behav integer,
  visibility_criteria_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE discount_values (
  id integer,
  discount numeric(15,3),
  discount_id integer,
  pricelevel_id integer,
  threshold numeric(15,3),
  PRIMARY KEY (id)
);
CREATE TABLE discounts (
  id integer,
  abc_group_id integer,
  applied_on integer,
  apply_after_promotions numeric(1),
  apply_on_subsidized_articles integer,
  code varchar(255),
  description varchar(255),
  discount_type integer,
  group_a_id integer,
  is_valid numeric(1),
  is_variable numeric(1),
  non_promoted_items numeric(1),
  notes1 text,
  notes2 text,
  notes3 text,
  stop_promotions numeric(1),
  threshold_type integer,
  usage_restrictions integer,
  use_gross_amount numeric(1),
  use_last_threshold numeric(1),
  visibility_criteria_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE dispenser_op_codes (
  dispenser_id integer,
  dispenser_op_code varchar(255),
  operator_id integer
);
CREATE TABLE distribution_groups (
  id integer,
  ad_media_type_id integer,
  code varchar(255),
  description varchar(255),
  height integer,
  is_valid numeric(1),
  size_max integer,
  size_min integer,
  width integer,
  PRIMARY KEY (id)
);
CREATE TABLE distribution_groups_items (
  distribution_group_id integer,
  shop_id integer,
  till_id integer,
  till_type integer
);
CREATE TABLE distribution_groups_media (
  id integer,
  distribution_group_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE distribution_items (
  id integer,
  assigned_filename varchar(255),
  distribution_set_id integer,
  file_crc integer,
  file_size varchar(255),
  order_num integer,
  original_filename varchar(255),
  show_interval integer,
  PRIMARY KEY (id)
);
CREATE TABLE distribution_sets (
  id integer,
  code integer,
  description varchar(255),
  disable_fade numeric(1),
  subdirectory varchar(255),
  PRIMARY KEY (id)
);
CREATE TABLE drawer_count_items (
  id integer,
  count_ident integer,
  count_type integer,
  credit_card_id integer,
  currency_difference numeric(15,3),
  currency_id integer,
  drawer_count_id integer,
  quantity numeric(15,3),
  value numeric(15,3),
  voucher_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE drawer_count_items_curr (
  id integer,
  count_ident integer,
  drawer_count_items_id integer,
  quantity numeric(15,3),
  value numeric(15,3),
  PRIMARY KEY (id)
);
CREATE TABLE drawer_count_tolerances (
  id integer,
  count_type integer,
  currency_id integer,
  enabled numeric(1),
  error_tolerance numeric(15,3),
  shop_id integer,
  warning_tolerance numeric(15,3),
  PRIMARY KEY (id)
);
CREATE TABLE drawer_counts (
  id integer,
  added_cash_input numeric(1),
  closing_id integer,
  counted_cash_amount numeric(15,3),
  counted_cheques_amount numeric(15,3),
  counted_creditcards_amount numeric(15,3),
  counted_currencies_amount numeric(15,3),
  counted_vouchers_amount numeric(15,3),
  deposits_currencies numeric(15,3),
  deposits_total numeric(15,3),
  difference_cash_amount numeric(15,3),
  difference_cheques_amount numeric(15,3),
  difference_creditcards_amount numeric(15,3),
  difference_currencies_amount numeric(15,3),
  difference_vouchers_amount numeric(15,3),
  drawer_count_amount numeric(15,3),
  envelope_number varchar(255),
  envelope_number_for_coins varchar(255),
  executor_module integer,
  guid varchar(255),
  initial_cash_amount numeric(15,3),
  initial_currencies_amount numeric(15,3),
  is_init_drawer_count numeric(1),
  operator_id integer,
  prepay_cash_amount numeric(15,3),
  prepay_cash_amount_pre numeric(15,3),
  prepay_cheques_amount numeric(15,3),
  prepay_cheques_amount_pre numeric(15,3),
  prepay_creditcards_amount numeric(15,3),
  prepay_creditcards_amount_pre numeric(15,3),
  prepay_vouchers_amount numeric(15,3),
  prepay_vouchers_amount_pre numeric(15,3),
  print_at_next_logon numeric(1),
  retries integer,
  rf_validation_date timestamp,
  rf_validator_id integer,
  sold_cash_amount numeric(15,3),
  sold_cheques_amount numeric(15,3),
  sold_creditcards_amount numeric(15,3),
  sold_currencies_amount numeric(15,3),
  sold_customercards_amount numeric(15,3),
  sold_customercards_amount_pre numeric(15,3),
  sold_debitors_amount numeric(15,3),
  sold_subsidies_amount numeric(15,3),
  sold_vouchers_amount numeric(15,3),
  timestamp timestamp,
  validation_date timestamp,
  validator_id integer,
  withdrawals_cheques numeric(15,3),
  withdrawals_creditcards numeric(15,3),
  withdrawals_currencies numeric(15,3),
  withdrawals_debitors numeric(15,3),
  withdrawals_total numeric(15,3),
  withdrawals_vouchers numeric(15,3),
  PRIMARY KEY (id)
);
CREATE TABLE drink_dispenser_articles (
  article_id integer,
  dispenser_article_code integer,
  drink_dispenser_id integer,
  quantity_factor numeric(18,6)
);
CREATE TABLE drink_dispenser_errors (
  id integer,
  dispenser_article_code integer,
  dispenser_operator_code integer,
  drink_dispenser_id integer,
  error_date timestamp,
  error_type integer,
  quantity integer,
  PRIMARY KEY (id)
);
CREATE TABLE drink_dispensers (
  id integer,
  can_disable numeric(1),
  code varchar(255),
  description varchar(255),
  PRIMARY KEY (id)
);
CREATE TABLE duplicate_print_requests (
  id integer,
  action_type integer,
  error_code text,
  operation_type integer,
  print_num numeric(1),
  till_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE electronic_journals (
  id integer,
  compressed_file bytea,
  file_date timestamp,
  file_size integer,
  till_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE enhanced_popup_keys (
  id integer,
  access_level integer,
  apply_skin numeric(1),
  bg_color integer,
  bitmap_id integer,
  bitmap_position integer,
  bitmap_sizemode text,
  bitmap_transparency text,
  border_color integer,
  border_width integer,
  bottom_border numeric(1),
  corner_bottomleft numeric(1),
  corner_bottomright numeric(1),
  corner_radius varchar(255),
  corner_topleft numeric(1),
  corner_topright numeric(1),
  data_id integer,
  draw_borders numeric(1),
  draw_shadow numeric(1),
  fg_color integer,
  fill_mode integer,
  font_attributes varchar(255),
  font_name varchar(255),
  font_size integer,
  function_num integer,
  height integer,
  key_text text,
  left_border numeric(1),
  location_x integer,
  location_y integer,
  popup_layer_id integer,
  right_border numeric(1),
  secondary_data_id integer,
  text_area text,
  top_border numeric(1),
  width integer,
  PRIMARY KEY (id)
);
CREATE TABLE eula_data (
  id integer,
  approval_date timestamp,
  approval_operator_id integer,
  managed_server_service varchar(255),
  version varchar(20),
  PRIMARY KEY (id)
);
CREATE TABLE export_single_cashflow (
  id integer,
  data_file text,
  export_date timestamp,
  exported integer,
  file_name varchar(255),
  shop_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE external_programs (
  id integer,
  code integer,
  description varchar(255),
  program_arguments varchar(255),
  program_path varchar(255),
  wait_closing numeric(1),
  PRIMARY KEY (id)
);
CREATE TABLE failed_card_loads (
  id integer,
  card_num varchar(50),
  failure_date timestamp,
  failure_trans_num integer,
  note_value numeric(15,3),
  recovery_trans_num integer,
  till_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE features (
  id integer,
  comment_id integer,
  description varchar(255),
  featureslist_id integer,
  price numeric(15,3),
  print_order integer,
  PRIMARY KEY (id)
);
CREATE TABLE field_permissions (
  id integer,
  control_name varchar(255),
  form_name varchar(255),
  permission_profile_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE fiscal_alert_params (
  id integer,
  smtp_settings_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE fiscal_alert_recip_details (
  email varchar(255)
);
CREATE TABLE frontend_function_log (
  id integer,
  function_name varchar(255),
  log_mode integer,
  PRIMARY KEY (id)
);
CREATE TABLE group_categories (
  id integer,
  code varchar(255),
  description varchar(255),
  PRIMARY KEY (id)
);
CREATE TABLE group_images (
  bitmap_file bytea,
  file_crc varchar(255),
  group_id integer,
  image_number integer
);
CREATE TABLE groups (
  id integer,
  app_order integer,
  code varchar(255),
  description varchar(255),
  group_category_id integer,
  is_for_renranix numeric(1),
  minimum_customer_age integer,
  notes1 text,
  notes2 text,
  notes3 text,
  owner_group_id integer,
  tax_type integer,
  visibility_criteria_id integer,
  visible_to_app numeric(1),
  visible_to_app_ta numeric(1),
  zensaro_group_order integer,
  PRIMARY KEY (id)
);
CREATE TABLE groups_halls (
  id integer,
  code varchar(255),
  description varchar(255),
  notes1 text,
  notes2 text,
  notes3 text,
  PRIMARY KEY (id)
);
CREATE TABLE grp_categories_item_types (
  id integer,
  group_category_id integer,
  item_type_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE hall_prodcenter_overrides (
  id integer,
  from_prod_center_id integer,
  hall_id integer,
  to_prod_center_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE halls_shop_to_sync (
  id integer,
  hall_id integer,
  shop_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE info_text_details (
  id integer,
  bitmap_file bytea,
  bitmap_id integer,
  icon_transparent numeric(1),
  info_text_id integer,
  operation_id integer,
  operation_param integer,
  text text,
  use_detail_image numeric(1),
  PRIMARY KEY (id)
);
CREATE TABLE info_texts (
  id integer,
  code integer,
  description varchar(255),
  PRIMARY KEY (id)
);
CREATE TABLE invoice_transactions (
  invoice_id integer,
  transaction_id integer
);
CREATE TABLE invoices (
  id integer,
  delete_operator_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE jolly_customers (
  card_num varchar(50)
);
CREATE TABLE key_placeholders (
  id integer,
  code varchar(255),
  description varchar(255),
  visibility_criteria_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE key_properties (
  id integer,
  apply_skin numeric(1),
  bg_color integer,
  bitmap_position integer,
  bitmap_sizemode text,
  bitmap_transparency text,
  border_color integer,
  border_width integer,
  bottom_border numeric(1),
  corner_bottomleft numeric(1),
  corner_bottomright numeric(1),
  corner_radius varchar(255),
  corner_topleft numeric(1),
  corner_topright numeric(1),
  draw_borders numeric(1),
  draw_shadow numeric(1),
  fg_color integer,
  fill_mode integer,
  font_attributes varchar(255),
  font_name varchar(255),
  font_size integer,
  left_border numeric(1),
  right_border numeric(1),
  text_area text,
  top_border numeric(1),
  PRIMARY KEY (id)
);
CREATE TABLE keyboard_key_diacritics2 (
  keyboard_key_id integer,
  position integer,
  value numeric(15,3)
);
CREATE TABLE keyboard_keys2 (
  id integer,
  keyboard_layout_id integer,
  layer integer,
  position integer,
  value varchar(255),
  PRIMARY KEY (id)
);
CREATE TABLE keyboard_layouts2 (
  id integer,
  code varchar(255),
  description varchar(255),
  PRIMARY KEY (id)
);
CREATE TABLE kiosk_item_display (
  id integer,
  hide_line numeric(1),
  item_code varchar(255),
  till_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE kiosk_parameters (
  id integer,
  art_pictures_size_height integer,
  art_pictures_size_width integer,
  grp_pictures_size_height integer,
  grp_pictures_size_width integer,
  mnu_pictures_size_height integer,
  mnu_pictures_size_width integer,
  used_group varchar(255),
  PRIMARY KEY (id)
);
CREATE TABLE lan_article_causals (
  description varchar(2000),
  field_name varchar(30),
  language_id integer,
  parent_id integer,
  PRIMARY KEY (parent_id, language_id, field_name)
);
CREATE TABLE lan_articles (
  description varchar(2000),
  field_name varchar(30),
  language_id integer,
  parent_id integer,
  PRIMARY KEY (parent_id, language_id, field_name)
);
CREATE TABLE lan_comments (
  description varchar(2000),
  field_name varchar(30),
  language_id integer,
  parent_id integer,
  PRIMARY KEY (parent_id, language_id, field_name)
);
CREATE TABLE lan_courses (
  description varchar(2000),
  field_name varchar(30),
  language_id integer,
  parent_id integer,
  PRIMARY KEY (parent_id, language_id, field_name)
);
CREATE TABLE lan_custextsearch_fldnam (
  description varchar(2000),
  field_name varchar(30),
  language_id integer,
  parent_id integer,
  PRIMARY KEY (parent_id, language_id, field_name)
);
CREATE TABLE lan_custom_attr_categories (
  description varchar(2000),
  field_name varchar(30),
  language_id integer,
  parent_id integer,
  PRIMARY KEY (parent_id, language_id, field_name)
);
CREATE TABLE lan_custom_attr_data (
  description varchar(2000),
  field_name varchar(30),
  language_id integer,
  parent_id integer,
  PRIMARY KEY (parent_id, language_id, field_name)
);
CREATE TABLE lan_custom_attr_list_vals (
  description varchar(2000),
  field_name varchar(30),
  language_id integer,
  parent_id integer,
  PRIMARY KEY (parent_id, language_id, field_name)
);
CREATE TABLE lan_custom_attributes (
  description varchar(2000),
  field_name varchar(30),
  language_id integer,
  parent_id integer,
  PRIMARY KEY (parent_id, language_id, field_name)
);
CREATE TABLE lan_customer_search_fields (
  description varchar(2000),
  field_name varchar(30),
  language_id integer,
  parent_id integer,
  PRIMARY KEY (parent_id, language_id, field_name)
);
CREATE TABLE lan_digital_payments (
  description varchar(2000),
  field_name varchar(30),
  language_id integer,
  parent_id integer,
  PRIMARY KEY (parent_id, language_id, field_name)
);
CREATE TABLE lan_discounts (
  description varchar(2000),
  field_name varchar(30),
  language_id integer,
  parent_id integer,
  PRIMARY KEY (parent_id, language_id, field_name)
);
CREATE TABLE lan_enhanced_popup_keys (
  key_id integer,
  key_text text,
  language_id integer,
  PRIMARY KEY (key_id, language_id)
);
CREATE TABLE lan_groups (
  description varchar(2000),
  field_name varchar(30),
  language_id integer,
  parent_id integer,
  PRIMARY KEY (parent_id, language_id, field_name)
);
CREATE TABLE lan_manual_taxes (
  description varchar(2000),
  field_name varchar(30),
  language_id integer,
  parent_id integer,
  PRIMARY KEY (parent_id, language_id, field_name)
);
CREATE TABLE lan_measure_units (
  description varchar(2000),
  field_name varchar(30),
  language_id integer,
  parent_id integer,
  PRIMARY KEY (parent_id, language_id, field_name)
);
CREATE TABLE lan_menus (
  description varchar(2000),
  field_name varchar(30),
  language_id integer,
  parent_id integer,
  PRIMARY KEY (parent_id, language_id, field_name)
);
CREATE TABLE lan_payments (
  description varchar(2000),
  field_name varchar(30),
  language_id integer,
  parent_id integer,
  PRIMARY KEY (parent_id, language_id, field_name)
);
CREATE TABLE lan_permission_profiles (
  description varchar(2000),
  field_name varchar(30),
  language_id integer,
  parent_id integer,
  PRIMARY KEY (parent_id, language_id, field_name)
);
CREATE TABLE lan_popenh_keys_sched (
  key_text text,
  language_id integer,
  scheduling_id integer,
  PRIMARY KEY (scheduling_id, language_id)
);
CREATE TABLE lan_popup_info_texts (
  description varchar(2000),
  field_name varchar(30),
  language_id integer,
  parent_id integer,
  PRIMARY KEY (parent_id, language_id, field_name)
);
CREATE TABLE lan_popup_keys (
  key_id integer,
  key_text varchar(255),
  language_id integer,
  PRIMARY KEY (key_id, language_id)
);
CREATE TABLE lan_popup_layers (
  description varchar(2000),
  field_name varchar(30),
  language_id integer,
  parent_id integer,
  PRIMARY KEY (parent_id, language_id, field_name)
);
CREATE TABLE lan_price_mod_causals (
  description varchar(2000),
  field_name varchar(30),
  language_id integer,
  parent_id integer,
  PRIMARY KEY (parent_id, language_id, field_name)
);
CREATE TABLE lan_pricelevels (
  description varchar(2000),
  field_name varchar(30),
  language_id integer,
  parent_id integer,
  PRIMARY KEY (parent_id, language_id, field_name)
);
CREATE TABLE lan_production_centers (
  description varchar(2000),
  field_name varchar(30),
  language_id integer,
  parent_id integer,
  PRIMARY KEY (parent_id, language_id, field_name)
);
CREATE TABLE lan_promo_complex_filter (
  description varchar(2000),
  field_name varchar(30),
  language_id integer,
  parent_id integer,
  PRIMARY KEY (parent_id, language_id, field_name)
);
CREATE TABLE lan_promotion_actions (
  description varchar(2000),
  field_name varchar(30),
  language_id integer,
  parent_id integer,
  PRIMARY KEY (parent_id, language_id, field_name)
);
CREATE TABLE lan_promotions (
  description varchar(2000),
  field_name varchar(30),
  language_id integer,
  parent_id integer,
  PRIMARY KEY (parent_id, language_id, field_name)
);
CREATE TABLE lan_report_templates (
  description varchar(2000),
  field_name varchar(30),
  language_id integer,
  parent_id integer,
  PRIMARY KEY (parent_id, language_id, field_name)
);
CREATE TABLE lan_shops (
  description varchar(2000),
  field_name varchar(30),
  language_id integer,
  parent_id integer,
  PRIMARY KEY (parent_id, language_id, field_name)
);
CREATE TABLE lan_subsidies (
  description varchar(2000),
  field_name varchar(30),
  language_id integer,
  parent_id integer,
  PRIMARY KEY (parent_id, language_id, field_name)
);
CREATE TABLE lan_till_enhanced_keys (
  key_id integer,
  key_text text,
  language_id integer,
  PRIMARY KEY (key_id, language_id)
);
CREATE TABLE lan_till_keys (
  key_id integer,
  key_text text,
  language_id integer,
  PRIMARY KEY (key_id, language_id)
);
CREATE TABLE lan_till_template_keys (
  key_id integer,
  key_text text,
  language_id integer,
  PRIMARY KEY (key_id, language_id)
);
CREATE TABLE lan_till_templates (
  description varchar(2000),
  field_name varchar(30),
  language_id integer,
  parent_id integer,
  PRIMARY KEY (parent_id, language_id, field_name)
);
CREATE TABLE lan_tills (
  description varchar(2000),
  field_name varchar(30),
  language_id integer,
  parent_id integer,
  PRIMARY KEY (parent_id, language_id, field_name)
);
CREATE TABLE lan_tilltpl_enhanced_keys (
  key_id integer,
  key_text text,
  language_id integer,
  PRIMARY KEY (key_id, language_id)
);
CREATE TABLE lan_tilltpl_info_texts (
  description varchar(2000),
  field_name varchar(30),
  language_id integer,
  parent_id integer,
  PRIMARY KEY (parent_id, language_id, field_name)
);
CREATE TABLE lan_tilltplenh_keys_sched (
  key_text text,
  language_id integer,
  scheduling_id integer,
  PRIMARY KEY (scheduling_id, language_id)
);
CREATE TABLE lan_transaction_causals (
  description varchar(2000),
  field_name varchar(30),
  language_id integer,
  parent_id integer,
  PRIMARY KEY (parent_id, language_id, field_name)
);
CREATE TABLE lan_vat_modifications (
  description varchar(2000),
  field_name varchar(30),
  language_id integer,
  parent_id integer,
  PRIMARY KEY (parent_id, language_id, field_name)
);
CREATE TABLE lan_vat_overrides (
  description varchar(2000),
  field_name varchar(30),
  language_id integer,
  parent_id integer,
  PRIMARY KEY (parent_id, language_id, field_name)
);
CREATE TABLE lan_vats (
  description varchar(2000),
  field_name varchar(30),
  language_id integer,
  parent_id integer,
  PRIMARY KEY (parent_id, language_id, field_name)
);
CREATE TABLE lan_vouchers (
  description varchar(2000),
  field_name varchar(30),
  language_id integer,
  parent_id integer,
  PRIMARY KEY (parent_id, language_id, field_name)
);
CREATE TABLE lan_withdrawals (
  description varchar(2000),
  field_name varchar(30),
  language_id integer,
  parent_id integer,
  PRIMARY KEY (parent_id, language_id, field_name)
);
CREATE TABLE lan_zensaro_email_params (
  description varchar(2000),
  field_name varchar(30),
  language_id integer,
  parent_id integer,
  PRIMARY KEY (parent_id, language_id, field_name)
);
CREATE TABLE lan_zensaro_news_management (
  description varchar(2000),
  field_name varchar(30),
  language_id integer,
  parent_id integer,
  PRIMARY KEY (parent_id, language_id, field_name)
);
CREATE TABLE location_criteria (
  location_id integer,
  visibility_criteria_id integer
);
CREATE TABLE locations (
  id integer,
  code varchar(20),
  description varchar(255),
  region_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE macro_keys (
  id integer,
  access_level integer,
  data_id integer,
  function_num integer,
  key_num integer,
  key_text text,
  macro_id integer,
  secondary_data_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE macros (
  id integer,
  code varchar(255),
  description varchar(255),
  stop_on_cancel numeric(1),
  use_first_quantity numeric(1),
  visibility_criteria_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE manual_taxes (
  id integer,
  amount numeric(15,3),
  code integer,
  description varchar(255),
  PRIMARY KEY (id)
);
CREATE TABLE measure_units (
  id integer,
  code varchar(255),
  description varchar(255),
  input_description varchar(255),
  input_factor numeric(18,6),
  is_standard numeric(1),
  is_valid numeric(1),
  max_value integer,
  measure_unit_type integer,
  num_decimals integer,
  short_description varchar(255),
  use_decimal_separator numeric(1),
  PRIMARY KEY (id)
);
CREATE TABLE menu_barcodes (
  barcode varchar(255),
  description varchar(255),
  menu_id integer
);
CREATE TABLE menu_distributed_group (
  id integer,
  assigned_filename varchar(255),
  distribution_group_id integer,
  file_crc integer,
  file_size bigint,
  is_default numeric(1),
  is_valid numeric(1),
  menu_id integer,
  original_filename varchar(255),
  PRIMARY KEY (id)
);
CREATE TABLE menu_gen_validities (
  id integer,
  day_of_week integer,
  end_time integer,
  menu_id integer,
  start_time integer,
  PRIMARY KEY (id)
);
CREATE TABLE menu_images (
  id integer,
  bitmap_file bytea,
  file_crc integer,
  image_number integer,
  menu_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE menu_items (
  id integer,
  article_id integer,
  course_id integer,
  line_type integer,
  menu_id integer,
  order_num integer,
  popup_layer_id integer,
  popup_max_qty integer,
  popup_min_qty integer,
  price numeric(15,3),
  uom_unit_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE menu_kiosk_shops (
  id integer,
  kiosk_visible numeric(1),
  menu_id integer,
  shop_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE menu_price_modifications (
  id integer,
  current_price numeric(15,3),
  currprice varchar(255),
  menu_id integer,
  modification_date timestamp,
  modification_date_to varchar(255),
  new_price numeric(15,3),
  pricelevel_id integer,
  readonly numeric(1),
  readonly_pricelevel varchar(255),
  PRIMARY KEY (id)
);
CREATE TABLE menu_prices (
  id integer,
  block_sale varchar(255),
  formula varchar(255),
  menu_id integer,
  plcode varchar(255),
  plisglobal numeric(1),
  price numeric(15,3),
  pricelevel_id integer,
  priority numeric(15,3),
  readonly numeric(1),
  shop_id integer,
  valid_from timestamp,
  PRIMARY KEY (id)
);
CREATE TABLE menu_sco_shops (
  id integer,
  menu_id integer,
  sco_visible numeric(1),
  shop_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE menu_secondary_items (
  id integer,
  article_id integer,
  menu_item_id integer,
  order_num integer,
  popup_layer_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE menu_swaps (
  menu_id integer,
  swap_menu_id integer
);
CREATE TABLE menu_validities (
  id integer,
  day_of_week integer,
  end_time integer,
  menu_id integer,
  start_time integer,
  PRIMARY KEY (id)
);
CREATE TABLE menus (
  id integer,
  abc_group_id integer,
  auto_menu_generation numeric(1),
  block_menu_deconstruction integer,
  can_swap numeric(1),
  code varchar(255),
  description varchar(255),
  discount_supplement_behaviour integer,
  group_a_id integer,
  group_b_id integer,
  group_c_id integer,
  group_d_id integer,
  group_e_id integer,
  group_f_id integer,
  hide_desc_in_abc_area numeric(1),
  image_position integer,
  is_valid numeric(1),
  lunch_value numeric(15,3),
  menu_generation_order integer,
  menu_type integer,
  no_service numeric(1),
  not_returnable numeric(1),
  not_used_updown numeric(1),
  pricelevel_id integer,
  print_details numeric(1),
  promotions_behaviour numeric(1),
  prompt_price numeric(1),
  show_image_in_keys numeric(1),
  subsidy_group_id integer,
  valid_from timestamp,
  valid_to timestamp,
  vat_id integer,
  visibility_criteria_id integer,
  zensaro_menu_order integer,
  PRIMARY KEY (id)
);
CREATE TABLE monitor_prodcenters (
  id integer,
  included numeric(1),
  prodcenter_id integer,
  till_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE note_amounts (
  id integer,
  amount numeric(15,3),
  is_coin numeric(1),
  region_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE obrolix_logs (
  id integer,
  processing_date timestamp,
  sending_status integer,
  transaction_id integer,
  webservice_response text,
  PRIMARY KEY (id)
);
CREATE TABLE obrolix_settings (
  id integer,
  coupon_pattern varchar(255),
  customer_pattern varchar(255),
  default_discount integer,
  gift_causal_id integer,
  is_promotion_blocked numeric(1),
  max_attempts_num integer,
  restore_connection_period integer,
  webservice_profile_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE obrolix_ws_profiles (
  id integer,
  client_id varchar(255),
  client_secret varchar(255),
  code varchar(255),
  description varchar(255),
  security_protocol integer,
  training_client_id varchar(255),
  training_client_secret varchar(255),
  training_url varchar(255),
  url varchar(255),
  ws_timeout integer,
  PRIMARY KEY (id)
);
CREATE TABLE ond_article_shop_availblty (
  id integer,
  article_id integer,
  ond_is_for_delivery numeric(1),
  ond_is_for_dine_in numeric(1),
  ond_is_for_take_away numeric(1),
  shop_id integer
);
CREATE TABLE ond_area_zones (
  id integer,
  code varchar(255),
  description varchar(255),
  PRIMARY KEY (id)
);
CREATE TABLE ond_change_status_effects (
  id integer,
  blink_timeout integer,
  change_status integer,
  filter_id integer,
  kill_order_timeout integer,
  shop_id integer,
  sound_timeout integer,
  till_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE ond_cstore_prclvl_ot (
  concept_store_id integer,
  order_type integer,
  pricelevel_id integer
);
CREATE TABLE ond_customer_addresses (
  id integer,
  city varchar(255),
  country varchar(255),
  customer_id integer,
  customer_name varchar(255),
  landmark varchar(255),
  ond_area_zone_id integer,
  other_infos1 varchar(255),
  other_infos2 varchar(255),
  other_infos3 varchar(255),
  phone varchar(255),
  state varchar(255),
  street varchar(255),
  zip_code varchar(255),
  PRIMARY KEY (id)
);
CREATE TABLE ond_excl_status_tslotmgr (
  id integer,
  change_status integer,
  exclude_status numeric(1),
  PRIMARY KEY (id)
);
CREATE TABLE ond_menu_shop_availability (
  id integer,
  menu_id integer,
  ond_is_for_delivery numeric(1),
  ond_is_for_dine_in numeric(1),
  ond_is_for_take_away numeric(1),
  shop_id integer
);
CREATE TABLE ond_order_addresses (
  id integer,
  address_type integer,
  city varchar(255),
  country varchar(255),
  customer_name varchar(255),
  landmark varchar(255),
  ond_area_zone_id integer,
  ond_guid varchar(255),
  other_infos1 varchar(255),
  other_infos2 varchar(255),
  other_infos3 varchar(255),
  phone varchar(255),
  state varchar(255),
  street varchar(255),
  zip_code varchar(255),
  PRIMARY KEY (id)
);
CREATE TABLE ond_order_filters (
  id integer,
  code varchar(255),
  description varchar(255),
  number_of_days integer,
  sort_by_field integer,
  sort_number integer,
  PRIMARY KEY (id)
);
CREATE TABLE ond_order_types (
  id integer,
  code varchar(255),
  description varchar(255),
  PRIMARY KEY (id)
);
CREATE TABLE ond_parameters (
  id integer,
  barcode_prefix integer,
  date_time_type integer,
  default_operator_id integer,
  default_preparation_time integer,
  default_preparation_weight numeric(18,6),
  delivery_block_timeout integer,
  deposit_allow_subsidies numeric(1),
  deposit_art_id integer,
  deposit_delete_order integer,
  deposit_is_enabled numeric(1),
  deposit_is_mandatory numeric(1),
  deposit_is_modifiable numeric(1),
  deposit_payment_id integer,
  deposit_percent_amt numeric(18,6),
  flg_button_showlistorders numeric(1),
  max_order_days integer,
  order_deletion_timeout integer,
  order_offset_day integer,
  order_offset_time integer,
  order_template_id integer,
  payment_confirm_template_id integer,
  popup_layer_id integer,
  popup_layer_id_dinein integer,
  popup_layer_id_orderdelivery integer,
  popup_layer_id_takeaway integer,
  single_customer_id integer,
  tableqrcode_template_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE ond_pricelvl_otype (
  order_type integer,
  params_id integer,
  pricelevel_id integer
);
CREATE TABLE ond_shops_area_zones (
  ond_area_zone_id integer,
  shop_id integer
);
CREATE TABLE ond_slot_blocked_values (
  bookkeeping_date timestamp,
  ond_time_slot_id integer,
  production_center_id integer,
  shop_id integer,
  value numeric(15,3)
);
CREATE TABLE ond_till_prclvl_ot (
  order_type integer,
  pricelevel_id integer,
  till_id integer
);
CREATE TABLE ond_time_slot_holidays (
  id integer,
  holiday_date timestamp,
  ond_time_slot_set_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE ond_time_slot_prodcenters (
  id integer,
  ond_time_slot_id integer,
  production_center_id integer,
  value numeric(15,3),
  PRIMARY KEY (id)
);
CREATE TABLE ond_time_slot_sets (
  id integer,
  code varchar(255),
  description varchar(255),
  PRIMARY KEY (id)
);
CREATE TABLE ond_time_slot_values (
  id integer,
  ond_time_slot_id integer,
  print_time numeric(1),
  till_id integer,
  value numeric(15,3),
  PRIMARY KEY (id)
);
CREATE TABLE ond_time_slots (
  id integer,
  bookkeeping_date timestamp,
  day_of_week integer,
  end_time integer,
  ond_time_slot_set_id integer,
  order_type integer,
  print_time integer,
  start_time integer,
  value integer,
  PRIMARY KEY (id)
);
CREATE TABLE ond_timeslot_prdcnt_values (
  id integer,
  ond_time_slot_prodcenter_id integer,
  till_id integer,
  value numeric(15,3),
  PRIMARY KEY (id)
);
CREATE TABLE ond_transaction_prod_cntrs (
  id integer,
  ond_transaction_id integer,
  preparation_weight numeric(18,6),
  production_center_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE ond_transactions (
  id integer,
  auto_billed numeric(1),
  auto_billed_timestamp timestamp,
  auto_invoiced numeric(1),
  auto_invoiced_timestamp timestamp,
  barcode varchar(255),
  can_be_modified numeric(1),
  code varchar(255),
  concept_store_id integer,
  creation_timestamp timestamp,
  currency varchar(255),
  customer_id integer,
  deliver_operator_id integer,
  delivery_pickup_timestamp timestamp,
  guid varchar(255),
  kitchen_printed numeric(1),
  last_update_timestamp timestamp,
  num_subsidies integer,
  ond_cust_address_id integer,
  operator_id integer,
  order_datetime timestamp,
  order_kitchen_datetime timestamp,
  order_type varchar(255),
  order_type_enum integer,
  order_type_id integer,
  preparation_weight numeric(18,6),
  shop_id integer,
  status integer,
  subsidy_amount numeric(15,3),
  subsidy_id integer,
  total_amount numeric(15,3),
  trans_comment varchar(255),
  transaction_data text,
  PRIMARY KEY (id)
);
CREATE TABLE operator_tablegroups (
  id integer,
  operator_id integer,
  table_group_id integer,
  temporary_opergroup numeric(1),
  PRIMARY KEY (id)
);
CREATE TABLE operators (
  id integer,
  can_fast_login numeric(1),
  card_num varchar(50),
  code integer,
  description varchar(255),
  enabled numeric(1),
  first_name varchar(255),
  language integer,
  last_passwd_failure_date timestamp,
  list_on_left numeric(1),
  passcode_expiry_date timestamp,
  passwd varchar(255),
  passwd_failure_retry integer,
  permission_profile_id integer,
  valid_from timestamp,
  valid_to timestamp,
  visibility_criteria_id integer,
  windows_username varchar(255),
  PRIMARY KEY (id)
);
CREATE TABLE order_shop_deposit (
  id integer,
  dpst_shop_artid integer,
  dpst_shop_delorder integer,
  dpst_shop_is_mdfbl numeric(1),
  dpst_shop_is_mndtry numeric(1),
  dpst_shop_payid integer,
  dpst_shop_prcntamt numeric(15,3),
  shop_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE password_histories (
  id integer,
  change_authenticated_user numeric(15,3),
  change_operator_id integer,
  operator_id integer,
  password varchar(255),
  password_change_date timestamp,
  PRIMARY KEY (id)
);
CREATE TABLE password_policies (
  id integer,
  code varchar(255),
  description varchar(255),
  failed_login_attempts integer,
  number_alpha_characters integer,
  number_numeric_characters integer,
  number_special_characters integer,
  number_uppercase_characters integer,
  password_expiration_days integer,
  password_length integer,
  password_reuse_history integer,
  unlock_account integer,
  PRIMARY KEY (id)
);
CREATE TABLE payments (
  id integer,
  amount_input integer,
  ask_signature numeric(1),
  authorization_immediate numeric(1),
  causal_required numeric(1),
  code varchar(20),
  comment_required numeric(1),
  dalsario_hybrid_pay integer,
  description varchar(255),
  is_valid numeric(1),
  is_vat_exempted numeric(1),
  max_amount numeric(15,3),
  min_amount numeric(15,3),
  notes1 text,
  open_drawer integer,
  overtendering_allowed numeric(1),
  payment_type integer,
  payment_type_graphics varchar(255),
  payment_use_mode integer,
  printout_type integer,
  PRIMARY KEY (id)
);
CREATE TABLE permission_profiles (
  id integer,
  access_level integer,
  code integer,
  description varchar(255),
  password_policy_id integer,
  visibility_criteria_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE persistence_couchdb (
  application_path varchar(255),
  instance_name varchar(255),
  owner_till_id integer,
  persistence_id integer,
  port_httpd varchar(255),
  service_ip varchar(255),
  service_port integer
);
CREATE TABLE persistence_parameters (
  id integer,
  user_admin varchar(255),
  user_password varchar(255),
  PRIMARY KEY (id)
);
CREATE TABLE persistence_tills (
  persistence_id integer,
  shop_id integer,
  till_id integer
);
CREATE TABLE persistences (
  id integer,
  application_path varchar(255),
  code varchar(255),
  description varchar(255),
  instance_name varchar(255),
  owner_till_id integer,
  port_httpd varchar(255),
  service_ip varchar(255),
  service_port varchar(255),
  PRIMARY KEY (id)
);
CREATE TABLE pfc_promo_profitcenters (
  id integer,
  pc_group_id integer,
  profit_center_id integer,
  promotion_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE pfc_promo_profitcenters_group (
  pc_group_id integer,
  promotion_id integer
);
CREATE TABLE pl_delivery_partners (
  pricelevel_id integer,
  stk_del_partner_id integer
);
CREATE TABLE pl_delivery_types (
  pricelevel_id integer,
  stk_pl_del_type_id integer
);
CREATE TABLE placeholder_conv_groups (
  id integer,
  shop_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE placeholder_conv_items (
  id integer,
  button_name varchar(255),
  conversion_date timestamp,
  conversion_expirydate timestamp,
  data_id integer,
  function_num integer,
  key_placeholder_id integer,
  placeholder_conv_group_id integer,
  secondary_data_id integer,
  to_uom_unit_id integer,
  touch_key_text text,
  PRIMARY KEY (id)
);
CREATE TABLE placeholder_conversions (
  conversion_date timestamp,
  conversion_expirydate timestamp,
  data_id integer,
  function_num integer,
  key_placeholder_id integer,
  placeholder_conv_group_id integer,
  secondary_data_id integer,
  to_uom_unit_id integer,
  touch_key_text text
);
CREATE TABLE plugin_sets (
  id integer,
  code varchar(255),
  description varchar(255),
  PRIMARY KEY (id)
);
CREATE TABLE pluginset_functions (
  id integer,
  enabled numeric(1),
  function_description varchar(255),
  function_name varchar(255),
  pluginset_plugin_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE pluginset_plugins (
  id integer,
  enabled numeric(1),
  plugin_description varchar(255),
  plugin_name varchar(255),
  plugin_set_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE point_balances (
  i_points_balance numeric(15,3),
  point_campaign_id integer,
  points_card_num varchar(50)
);
CREATE TABLE point_campaign_prizes (
  id integer,
  article_id integer,
  point_campaign_id integer,
  points_price numeric(15,3),
  price numeric(15,3),
  PRIMARY KEY (id)
);
CREATE TABLE point_campaigns (
  id integer,
  code varchar(255),
  description varchar(255),
  is_valid numeric(1),
  point_acquisition_from timestamp,
  point_acquisition_to timestamp,
  point_usage_from timestamp,
  point_usage_to timestamp,
  point_validity_days integer,
  printout_notes text,
  visibility_criteria_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE point_customers (
  id integer,
  card_num varchar(50),
  PRIMARY KEY (id)
);
CREATE TABLE point_prize_reservations (
  id integer,
  card_num varchar(50),
  collection_date timestamp,
  point_campaign_prize_id integer,
  reservation_date timestamp,
  PRIMARY KEY (id)
);
CREATE TABLE poll_choices (
  id integer,
  choice_text text,
  poll_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE poll_responses (
  choice_id integer,
  poll_id integer
);
CREATE TABLE polls (
  id integer,
  code varchar(255),
  earned_points numeric(15,3),
  from_date timestamp,
  point_campaign_id integer,
  question text,
  title varchar(255),
  to_date timestamp,
  PRIMARY KEY (id)
);
CREATE TABLE popenh_keys_scheduling (
  id integer,
  data_id integer,
  from_date timestamp,
  function_num integer,
  key_id integer,
  key_text text,
  secondary_data_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE popup_abc_areas (
  id integer,
  abc_area_id integer,
  height integer,
  location_x integer,
  location_y integer,
  popup_layer_id integer,
  width integer,
  PRIMARY KEY (id)
);
CREATE TABLE popup_device_area_items (
  id integer,
  custom_bitmap_id integer,
  device_text text,
  device_type integer,
  order_num integer,
  popup_device_area_id integer,
  show_text numeric(1),
  PRIMARY KEY (id)
);
CREATE TABLE popup_device_areas (
  id integer,
  bg_color integer,
  disabled_color integer,
  disabled_color_opacity varchar(255),
  error_color integer,
  error_color_opacity text,
  fg_color integer,
  font_attributes varchar(255),
  font_name varchar(255),
  font_size integer,
  height integer,
  image_size integer,
  location_x integer,
  location_y integer,
  ok_color integer,
  ok_color_opacity varchar(255),
  popup_layer_id integer,
  warning_color integer,
  warning_color_opacity varchar(255),
  width integer,
  PRIMARY KEY (id)
);
CREATE TABLE popup_graphic_items (
  id integer,
  arrow_shape varchar(255),
  border_color integer,
  border_width integer,
  fill_color integer,
  graphic_type integer,
  height integer,
  line_direction varchar(255),
  location_x integer,
  location_y integer,
  popup_layer_id integer,
  radius varchar(255),
  width integer,
  PRIMARY KEY (id)
);
CREATE TABLE popup_info_texts (
  id integer,
  apply_skin numeric(1),
  bg_color integer,
  bitmap_id integer,
  bitmap_position integer,
  border_color integer,
  border_style varchar(255),
  data_id integer,
  fg_color integer,
  font_attributes varchar(255),
  font_name varchar(255),
  font_size integer,
  function_num integer,
  height integer,
  location_x integer,
  location_y integer,
  popup_layer_id integer,
  text text,
  title_bg_color integer,
  title_fg_color integer,
  title_font_attributes varchar(255),
  title_font_name varchar(255),
  title_font_size integer,
  title_position integer,
  title_text text,
  width integer,
  PRIMARY KEY (id)
);
CREATE TABLE popup_keys (
  id integer,
  access_level integer,
  bg_color integer,
  bitmap_id integer,
  bitmap_position integer,
  border_color integer,
  data_id integer,
  expanded_x numeric(1),
  expanded_y numeric(1),
  fg_color integer,
  font_attributes varchar(255),
  font_name varchar(255),
  font_size integer,
  function_num integer,
  key_num integer,
  key_text text,
  popup_layer_id integer,
  secondary_data_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE popup_layer_parameters (
  id integer,
  apply_skin numeric(1),
  background_color_1 integer,
  background_color_2 integer,
  bitmap_file bytea,
  bitmap_id integer,
  bitmap_position integer,
  display_apply_skin numeric(1),
  icon_transparent numeric(1),
  listbox_apply_skin numeric(1),
  op_display_bgcolor integer,
  op_display_fgcolor integer,
  op_display_height integer,
  op_display_width integer,
  op_display_x integer,
  op_display_y integer,
  popup_layer_id integer,
  selling_list_altcolor integer,
  selling_list_backcolor integer,
  selling_list_height integer,
  selling_list_scalefont numeric(1),
  selling_list_scrollsize integer,
  selling_list_width integer,
  selling_list_x integer,
  selling_list_y integer,
  PRIMARY KEY (id)
);
CREATE TABLE popup_layers (
  id integer,
  aspect_ratio integer,
  auto_closing numeric(1),
  barcode varchar(255),
  close_by_item_type numeric(1),
  code integer,
  description varchar(255),
  full_screen numeric(1),
  modal_window numeric(1),
  popup_type integer,
  pos_x integer,
  pos_y integer,
  show_title numeric(1),
  visibility_criteria_id integer,
  zensaro_default_pattern_code varchar(255),
  PRIMARY KEY (id)
);
CREATE TABLE prepayment_vat_conversion (
  from_date timestamp,
  from_vat_percent numeric(18,6),
  to_vat_percent numeric(18,6)
);
CREATE TABLE prepayment_vat_conversions (
  from_date timestamp
);
CREATE TABLE presence_operations (
  id integer,
  operation_type integer,
  operator_id integer,
  shop_id integer,
  till_id integer,
  timestamp timestamp,
  PRIMARY KEY (id)
);
CREATE TABLE price_change_approvals (
  id integer,
  approval_timestamp timestamp,
  article_id integer,
  old_price numeric(15,3),
  pricelevel_id integer,
  shop_id integer,
  valid_from timestamp,
  valid_to timestamp,
  PRIMARY KEY (id)
);
CREATE TABLE price_modification_causals (
  id integer,
  code varchar(255),
  description varchar(255),
  priority numeric(15,3),
  PRIMARY KEY (id)
);
CREATE TABLE price_modifications (
  id integer,
  article_id integer,
  current_price numeric(15,3),
  currprice varchar(255),
  modification_date timestamp,
  modification_date_to timestamp,
  new_formula varchar(255),
  new_price numeric(15,3),
  price_mod_causal_id integer,
  pricelevel_id integer,
  readonly numeric(1),
  readonly_pricelevel varchar(255),
  uom_unit_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE pricelevel_channels (
  id integer,
  code varchar(255),
  description varchar(255),
  PRIMARY KEY (id)
);
CREATE TABLE pricelevel_conversions (
  id integer,
  day_of_week integer,
  end_time integer,
  from_pricelevel_id integer,
  shop_id integer,
  start_time integer,
  to_pricelevel_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE pricelevel_fallbacks (
  id integer,
  alt_pricelevel_id integer,
  pricelevel_id integer,
  priority numeric(15,3),
  shop_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE pricelevels (
  id integer,
  apply_vat integer,
  calculated_price_percent numeric(18,6),
  channel_id integer,
  code varchar(20),
  delivery_partner_id integer,
  delivery_type_id integer,
  description varchar(255),
  global_pricelevel numeric(1),
  group_id integer,
  is_next_pricelevel numeric(1),
  is_on_line numeric(1),
  is_totally_deployed numeric(1),
  next_pricelevel_id integer,
  notes1 text,
  parent_pricelevel_id integer,
  service_percent numeric(18,6),
  tax_mode integer,
  visibility_criteria_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE prices (
  id integer,
  article_id integer,
  pricelevel_id integer,
  uom_unit_id integer,
  price numeric(15,3),
  formula varchar(255),
  block_sale varchar(255),
  plcode varchar(255),
  plisglobal numeric(1),
  priority numeric(15,3),
  uomfactor numeric(18,6),
  uomisdef numeric(1),
  PRIMARY KEY (id)
);
CREATE TABLE printout_templates (
  id integer,
  code integer,
  description varchar(255),
  increment_printcount numeric(1),
  template text,
  template_type integer,
  visibility_criteria_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE production_center_notifies (
  id integer,
  prodcenter_notify_id integer,
  production_center_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE production_centers (
  id integer,
  article_creation_behavior integer,
  code integer,
  course_call_behavior integer,
  description varchar(255),
  drink_dispenser_id integer,
  join_comments numeric(1),
  last_order_num integer,
  max_order_num integer,
  notes1 text,
  print_joined integer,
  print_only_notifies numeric(1),
  printer varchar(255),
  printer1_id integer,
  printer1_template_id integer,
  printer2_id integer,
  printer2_template_id integer,
  remove_double_printouts numeric(1),
  rf_active_status integer,
  rf_backup_prodcent_id integer,
  visibility_criteria_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE profit_actischeddetails (
  id integer,
  activity_id integer,
  activityschedule_id integer,
  day_of_week integer,
  pricelevel_id integer,
  time_from integer,
  time_to integer,
  PRIMARY KEY (id)
);
CREATE TABLE profit_actischeds (
  id integer,
  code varchar(255),
  description varchar(255),
  PRIMARY KEY (id)
);
CREATE TABLE profit_activities (
  id integer,
  code varchar(255),
  description varchar(255),
  PRIMARY KEY (id)
);
CREATE TABLE profit_center_sched (
  id integer,
  day_of_week integer,
  end_time integer,
  profit_center_id integer,
  start_time integer,
  till_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE profit_centers (
  id integer,
  a varchar(255),
  activityschedulation_id integer,
  code integer,
  description varchar(255),
  lock_multisplit varchar(255),
  obrolix_channel varchar(255),
  pc_group_id integer,
  pricelevel_id integer,
  visibility_criteria_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE profit_lan_actischeds (
  description varchar(2000),
  field_name varchar(30),
  language_id integer,
  parent_id integer,
  PRIMARY KEY (parent_id, language_id, field_name)
);
CREATE TABLE profit_lan_activities (
  description varchar(2000),
  field_name varchar(30),
  language_id integer,
  parent_id integer,
  PRIMARY KEY (parent_id, language_id, field_name)
);
CREATE TABLE profitcenter_groups (
  id integer,
  code varchar(255),
  description varchar(255),
  PRIMARY KEY (id)
);
CREATE TABLE promo_complex_filter_abc (
  id integer,
  abc_id integer,
  promo_items_filter_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE promo_complex_filter_cases (
  id integer,
  custom_attr_cases_id integer,
  promo_items_filter_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE promo_items_complex_filter (
  id integer,
  code varchar(255),
  complex_filter_type integer,
  description varchar(255),
  group_a_id integer,
  group_b_id integer,
  group_c_id integer,
  group_d_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE promo_picture_details (
  bitmap_file bytea,
  file_crc integer,
  language integer,
  promo_picture_footer text,
  promo_picture_header text,
  promo_picture_id integer
);
CREATE TABLE promo_pictures (
  id integer,
  code varchar(255),
  description varchar(255),
  PRIMARY KEY (id)
);
CREATE TABLE promotion_actions (
  id integer,
  activation_action integer,
  article_causal_id integer,
  article_id integer,
  assigned_points numeric(15,3),
  discount_id integer,
  free_articles integer,
  points_base_amount numeric(15,3),
  promo_picture_id integer,
  promoted_amount numeric(15,3),
  promotion_id integer,
  promotion_item_group_id integer,
  promotion_text text,
  voucher_promotion_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE promotion_barcodes (
  activation_barcode varchar(255),
  date_to timestamp,
  description varchar(255),
  promotion_id integer
);
CREATE TABLE promotion_companies (
  id integer,
  company_id integer,
  promotion_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE promotion_conceptstores (
  id integer,
  concept_store_id integer,
  promotion_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE promotion_cost_centers (
  id integer,
  cost_center_id integer,
  promotion_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE promotion_exclusions (
  excluded_promotion_id integer NOT NULL,
  exclusion_behavior integer,
  promotion_id integer
);
CREATE TABLE promotion_grppricelevels (
  id integer,
  group_id integer,
  promotion_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE promotion_images (
  id integer,
  bitmap_file bytea,
  file_crc integer,
  image_number integer,
  promotion_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE promotion_item_groups (
  id integer,
  code varchar(255),
  from_quantity numeric(15,3),
  min_group_amount numeric(15,3),
  no_item_mix numeric(1),
  promotion_id integer,
  to_quantity numeric(15,3),
  PRIMARY KEY (id)
);
CREATE TABLE promotion_items (
  id integer,
  article_id integer,
  excluded numeric(1),
  group_id integer,
  group_letter integer,
  item_complex_filter_id integer,
  menu_id integer,
  multiplier integer,
  promotion_item_group_id integer,
  quantity integer,
  uom_unit_id integer,
  use_weight numeric(1),
  PRIMARY KEY (id)
);
CREATE TABLE promotion_pricelevels (
  id integer,
  pricelevel_id integer,
  promotion_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE promotion_shop_timevals (
  day_of_week integer,
  end_time timestamp,
  promotion_shop_validity_id integer,
  start_time timestamp
);
CREATE TABLE promotion_shop_validities (
  id integer,
  day_of_week integer,
  end_time integer,
  promotion_id integer,
  shop_id integer,
  start_time integer,
  valid_from timestamp,
  valid_to timestamp,
  PRIMARY KEY (id)
);
CREATE TABLE promotion_simple_actions (
  id integer,
  action_amount numeric(15,3),
  activation_action integer,
  article_id integer,
  group_id integer,
  group_letter integer,
  item_complex_filter_id integer,
  menu_id integer,
  promotion_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE promotion_subsidies (
  id integer,
  promotion_id integer,
  subsidy_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE promotion_time_validities (
  id integer,
  day_of_week integer,
  end_time integer,
  max_usage integer,
  promotion_id integer,
  start_time integer,
  PRIMARY KEY (id)
);
CREATE TABLE promotions (
  id integer,
  accept_variable_offline numeric(1),
  activation_mode integer,
  activation_order integer,
  apply_to_cheaper_articles numeric(1),
  apply_to_discounted_articles numeric(1),
  apply_to_generic_customers numeric(1),
  apply_to_marked_articles numeric(1),
  apply_to_promoted_articles numeric(1),
  apply_to_registered_customers numeric(1),
  apply_to_subsidized_customers numeric(1),
  barcode_discount_repetition integer,
  barcode_discount_treshold numeric(15,3),
  barcode_discount_type integer,
  barcode_discount_value numeric(15,3),
  barcode_expiration numeric(1),
  barcode_expiration_date timestamp,
  barcode_expiration_days integer,
  barcode_start_validity numeric(1),
  barcode_starting_date timestamp,
  barcode_starting_days integer,
  code varchar(255),
  companies_excluded numeric(1),
  cost_centers_excluded numeric(1),
  description varchar(255),
  discount_in_barcode numeric(1),
  display_message text,
  dont_burn_coupon_if_offline numeric(1),
  from_guests integer,
  from_points integer,
  generate_variable_barcode numeric(1),
  group_id integer,
  is_composite numeric(1),
  is_for_web_order numeric(1),
  is_loyalty numeric(1) DEFAULT 0,
  is_valid numeric(1),
  max_promos_per_transaction integer,
  max_promotion_amount numeric(15,3),
  max_promotions integer,
  min_articles_amount numeric(15,3),
  min_transaction_amount numeric(15,3),
  notes1 text,
  notes2 text,
  notes3 text,
  point_campaign_id integer,
  points_include_taxes numeric(1),
  points_on_offered numeric(1),
  printout_notes text,
  pts_use_promoted_transaction numeric(1),
  subsidies_excluded numeric(1),
  suggested_sale_remaining_art integer,
  to_guests integer,
  to_points integer,
  use_net_amount numeric(1),
  use_simple_actions numeric(1),
  usepoints_in_transaction numeric(1),
  valid_from timestamp,
  valid_to timestamp,
  variable_bcd_fixedpart varchar(255),
  variable_bdc_promo_type integer,
  visibility_criteria_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE qsra_categories (
  id integer,
  code varchar(255),
  description varchar(255),
  PRIMARY KEY (id)
);
CREATE TABLE qsra_destinations (
  id integer,
  code varchar(255),
  description varchar(255),
  PRIMARY KEY (id)
);
CREATE TABLE region_criteria (
  region_id integer,
  visibility_criteria_id integer
);
CREATE TABLE region_currency_rates (
  change numeric(15,3),
  local_value numeric(15,3),
  region_id integer,
  valid_from timestamp
);
CREATE TABLE region_discounts (
  discount_id integer,
  region_id integer
);
CREATE TABLE region_payment_parameters (
  id integer,
  amount_input integer,
  ask_signature numeric(1),
  authorization_immediate numeric(1),
  causal_required numeric(1),
  comment_required numeric(1),
  max_amount numeric(15,3),
  min_amount numeric(15,3),
  open_drawer integer,
  overtendering_allowed numeric(1),
  payment_id integer,
  payment_use_mode integer,
  region_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE region_rounded_payments (
  id integer,
  payment_id integer,
  region_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE region_tax_overrides (
  id integer,
  region_id integer,
  tax_override_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE region_taxes (
  id integer,
  region_id integer,
  vat_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE regions (
  id integer,
  cashback_payment_id integer,
  code varchar(20),
  country integer,
  currency_ratio_denumerator numeric(18,6),
  currency_ratio_numerator numeric(18,6),
  date_format integer,
  date_separator varchar(255),
  decimal_separator varchar(255),
  description varchar(255),
  display_currency_symbol integer,
  expense_note_article_id integer,
  incomplete_menu_article_id integer,
  journal_days integer,
  keyboardlayout2_id integer,
  local_currency_description varchar(255),
  local_currency_symbol varchar(255),
  num_decimals integer,
  optional_decimals integer,
  owner_region_id integer,
  partial_reversal_multishop numeric(1),
  pay_diff_article_vat_mode integer,
  pay_difference_article_id integer,
  pay_difference_discount_id integer,
  pay_round_factor numeric(18,6),
  pay_rounding_method integer,
  price_change_by_bookdate numeric(1),
  printout_data_days integer,
  round_factor numeric(18,6),
  save_serialized_trans numeric(1),
  state integer,
  taxfree_list_id integer,
  taxfree_region_list_id integer,
  thousand_separator varchar(255),
  time_format integer,
  time_separator varchar(255),
  time_zone_id integer,
  time_zone_offset numeric(15,3),
  timezone varchar(255),
  trace_days integer,
  transaction_days integer,
  voucher_difference_article_id integer,
  voucher_invoice_vat_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE renranix_delivery_partners (
  id integer,
  code varchar(255),
  description varchar(255),
  PRIMARY KEY (id)
);
CREATE TABLE renranix_hall_delivery_type (
  id integer,
  description varchar(255),
  PRIMARY KEY (id)
);
CREATE TABLE renranix_payments (
  credit_card_id integer,
  payment_id integer,
  renranix_payment_id integer,
  voucher_id integer
);
CREATE TABLE renranix_pl_del_types (
  id integer,
  code varchar(255),
  description varchar(255),
  PRIMARY KEY (id)
);
CREATE TABLE renranix_setup (
  id integer,
  allow_empty_customer numeric(1),
  article4monitor_id integer,
  article_comment_id integer,
  close_order_payment_id integer,
  credit_card_id integer,
  delivery_article_id integer,
  discount_to_apply_id integer,
  exclude_blink_button numeric(1),
  forcetableusageorderpayed numeric(1),
  hidden_operator_id integer,
  order_done_interval_notify varchar(255),
  order_done_max_notify_number integer,
  permit_auto_close numeric(1),
  renranix_api_url varchar(255),
  security_protocol integer,
  service_article_id integer,
  trs_comment4monitor numeric(1),
  voucher_article_id integer,
  websocket_url varchar(255),
  PRIMARY KEY (id)
);
CREATE TABLE renranix_setup_providers (
  is_enabled numeric(1),
  st_setup_id integer,
  weborder_code varchar(255),
  weborder_url varchar(255)
);
CREATE TABLE renranix_vouchers (
  amount numeric(15,3),
  is_used numeric(1),
  renranix_barcode varchar(255),
  renranix_id integer,
  transaction_id integer,
  valid_from timestamp,
  valid_to timestamp
);
CREATE TABLE report_scheduling (
  id integer,
  code integer,
  description varchar(255),
  enable_ssl numeric(1),
  host varchar(255),
  mail_sender varchar(255),
  operator_id integer,
  printer_name varchar(255),
  schedule integer,
  schedule_action integer,
  schedule_time integer,
  schedule_type integer,
  smtp_password varchar(255),
  smtp_port integer,
  smtp_server varchar(255),
  smtp_username varchar(255),
  time_lower_bound integer,
  time_unit integer,
  time_unit_ub integer,
  time_upper_bound integer,
  PRIMARY KEY (id)
);
CREATE TABLE report_scheduling_details (
  parameters_set text,
  report_name varchar(255),
  report_scheduling_id integer,
  report_type varchar(255)
);
CREATE TABLE report_scheduling_recip (
  mail_recipient varchar(255),
  report_scheduling_id integer
);
CREATE TABLE report_scheduling_services (
  is_filtered numeric(1),
  operator_id integer,
  parameters_id integer,
  recip_group_id integer,
  report_name varchar(255),
  report_type varchar(255),
  sched_group_id integer
);
CREATE TABLE report_ss_params (
  id integer,
  attachment_name varchar(255),
  email_subject varchar(255),
  smtp_settings_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE report_ss_recip_details (
  email varchar(255),
  recip_group_id integer,
  shop_id integer
);
CREATE TABLE report_ss_recip_groups (
  id integer,
  code varchar(255),
  description varchar(255),
  PRIMARY KEY (id)
);
CREATE TABLE report_ss_sched_groups (
  id integer,
  code varchar(255),
  description varchar(255),
  time_lower_bound varchar(255),
  time_unit integer,
  time_unit_ub integer,
  time_upper_bound varchar(255),
  PRIMARY KEY (id)
);
CREATE TABLE report_templates (
  id integer,
  can_edit_dates numeric(1),
  code integer,
  description varchar(255),
  operator_filter numeric(1),
  print_mode integer,
  report_template_week integer,
  shop_filter numeric(1),
  start_date integer,
  template text,
  till_filter numeric(1),
  use_local_db numeric(1),
  PRIMARY KEY (id)
);
CREATE TABLE reservations_parameters (
  deposit_article_id integer
);
CREATE TABLE rest_fr_animations (
  article_id integer,
  parameters_id integer,
  shop_id integer,
  valid_from timestamp,
  valid_to timestamp
);
CREATE TABLE rest_fr_breakpoints (
  id integer,
  article_id integer,
  bookkeeping_date timestamp,
  from_timestamp timestamp,
  guid varchar(255),
  shop_id integer,
  to_timestamp timestamp,
  PRIMARY KEY (id)
);
CREATE TABLE rest_fr_plfallbackconfigs (
  id integer,
  alt_pricelevel_id integer,
  pricelevel_id integer,
  priority numeric(15,3),
  restfrplfallbackscheduling_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE rest_fr_plfallbackscheduling (
  id integer,
  from_day timestamp,
  shop_id integer,
  to_day timestamp,
  PRIMARY KEY (id)
);
CREATE TABLE rest_fr_shop_services (
  id integer,
  description varchar(255),
  exported numeric(1),
  is_active integer,
  is_available integer,
  service_tag integer,
  shop_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE rest_pricelevels_layers (
  id integer,
  plevel_action integer,
  pricelevel_id integer,
  till_id integer,
  till_layer integer,
  PRIMARY KEY (id)
);
CREATE TABLE restaurant_halls (
  id integer,
  business_channel integer,
  cambio_iva2 numeric(1),
  check_items numeric(1),
  clean_empty_tables numeric(1),
  clean_empty_tables_hour integer,
  code integer,
  concept_store_id integer,
  confirm_table_closing numeric(1),
  dati_asporto numeric(1),
  dati_domicilio numeric(1),
  delivery_type integer,
  description varchar(255),
  fill_occupied_table numeric(1),
  floor_bitmap_id integer,
  floor_bitmap_zoom integer,
  floor_icon_id integer,
  freetable_color integer,
  go_to_layer varchar(255),
  group_hall_a_id integer,
  group_hall_b_id integer,
  group_hall_c_id integer,
  group_hall_d_id integer,
  lockedtable_color integer,
  no_ask_guests numeric(1),
  notserved_color integer,
  notserved_timeout integer,
  numcdp_asporto numeric(1),
  numiconic_asporto numeric(1),
  occuptable_color integer,
  othertable_color integer,
  pricelevel_id integer,
  profit_center_id integer,
  promozione_sala_id integer,
  renranix_notify_sep_thread numeric(1),
  renranix_permit_auto_close numeric(1),
  show_freetable_borders numeric(1),
  show_monitor_messages numeric(1),
  suppress_promotions numeric(1),
  tab_num_font_size integer,
  usa_cust_qsr_info_ta_del numeric(1),
  use_zero_guest_num integer,
  visibility_criteria_id integer,
  wnd_appr_fill_clr_alph varchar(255),
  wnd_apprvd_brdrclr integer DEFAULT 16774656,
  wnd_apprvd_fill_clr integer DEFAULT 16774656,
  wnd_blck_lcktime varchar(255),
  wnd_lck_brdrclr integer DEFAULT 16751001,
  wnd_lck_fill_clr integer DEFAULT 16751001,
  wnd_lck_fill_clralph varchar(255),
  wnd_lcknt_brdrclr integer DEFAULT 16711680,
  wnd_lcknt_fill_clr integer DEFAULT 16711680,
  wnd_lcknt_fill_clralph varchar(255),
  wnd_show_prep_status numeric(1),
  PRIMARY KEY (id)
);
CREATE TABLE restaurant_halls_dl (
  id integer,
  restauranthall_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE restaurant_tables (
  id integer,
  code varchar(255),
  default_bills_num integer,
  description varchar(255),
  hall_id integer,
  lock_used_table numeric(1),
  shared_table numeric(1),
  table_group_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE restauration_fr_parameters (
  id integer,
  basket_visualization_type integer,
  features_comment_id integer,
  move_amount_article_id integer,
  rep_articles_filter varchar(255),
  services_statistics numeric(1),
  PRIMARY KEY (id)
);
CREATE TABLE restauration_fr_services (
  id integer,
  bookkeeping_date timestamp,
  closing_date timestamp,
  closing_till_id integer,
  exported numeric(1),
  online_closing integer,
  opening_date timestamp,
  operator_id integer,
  reporting_till_id integer,
  service_tag integer,
  shop_id integer,
  solar_date timestamp,
  PRIMARY KEY (id)
);
CREATE TABLE rt_payments_config (
  id integer,
  payment_id integer,
  rt_payment_type integer,
  PRIMARY KEY (id)
);
CREATE TABLE rt_rounded_payments (
  rt_payment_id integer
);
CREATE TABLE rt_setup (
  id integer,
  rt_automatic_storno varchar(255),
  rt_default_ereceipt_type integer,
  rt_enable_daylight varchar(255),
  rt_enable_double_invoice varchar(255),
  rt_enable_fiscal_rounding numeric(15,3),
  rt_enable_ntp_service varchar(255),
  rt_enable_printing_payment numeric(15,3),
  rt_ereceipt_clear_monitor varchar(255),
  rt_financial_report_on_closing varchar(255),
  rt_fiscal_code varchar(255),
  rt_fp81ii_mot_url varchar(255),
  rt_fp81ii_sig_url varchar(255),
  rt_fp81iin_mot_url varchar(255),
  rt_fp81iin_sig_url varchar(255),
  rt_fp90iii_mot_url varchar(255),
  rt_fp90iii_sig_url varchar(255),
  rt_fp90iiin_mot_url varchar(255),
  rt_fp90iiin_sig_url varchar(255),
  rt_ilottery_alertkeydays varchar(255),
  rt_ilottery_enabled numeric(1),
  rt_ilottery_enabled_mess varchar(255),
  rt_ilottery_start_date timestamp,
  rt_max_vouchers varchar(255),
  rt_nearendreceipt_fe varchar(255),
  rt_nearendreceipt_sco varchar(255),
  rt_nearendreceipt_virtual varchar(255),
  rt_num_retry_upd varchar(255),
  rt_otp_firmware varchar(255),
  rt_paper_saving varchar(255),
  rt_retry_upd varchar(255),
  rt_round_article_id integer,
  rt_rounding_payment_id integer,
  rt_sale_types varchar(255),
  rt_timeout_upd varchar(255),
  rt_url_daylight_dst varchar(255),
  rt_url_server_ntp varchar(255),
  rt_vat_lab varchar(255),
  rt_void_outer_till_trans varchar(255),
  rt_wizard_passwd varchar(255),
  rt_wizard_timeout varchar(255)
);
CREATE TABLE rt_status (
  id integer,
  cn_grand_total_amount numeric(15,3),
  daily_refund_amount numeric(15,3),
  daily_total_amount numeric(15,3),
  daily_void_amount numeric(15,3),
  grand_total_amount numeric(15,3),
  grand_total_void numeric(15,3),
  number_fiscal_daily_closure varchar(255),
  rt_daily_discount_of_payment numeric(15,3),
  rt_daily_disposable_vouchers varchar(255),
  rt_daily_free_of_charge varchar(255),
  rt_daily_m_discount_of_payment numeric(15,3),
  rt_daily_no_paid_goods numeric(15,3),
  rt_daily_no_paid_goods_service numeric(15,3),
  rt_daily_no_paid_invoice numeric(15,3),
  rt_daily_no_paid_service numeric(15,3),
  rt_daily_no_paid_ssn numeric(15,3),
  rt_daily_partial_payment numeric(15,3),
  rt_daily_rounded_down varchar(255),
  rt_daily_rounded_up varchar(255),
  rttimestamp varchar(255),
  shop_id integer,
  till_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE rt_tills_upd (
  id integer,
  till_id integer,
  upd_date timestamp,
  upd_end varchar(255),
  upd_new_build varchar(255),
  upd_new_version varchar(255),
  upd_serial_to_update varchar(255),
  upd_start varchar(255),
  PRIMARY KEY (id)
);
CREATE TABLE rt_vats (
  id integer,
  dep varchar(255),
  rt_ateco_code varchar(255),
  rt_date timestamp,
  rt_sale_types varchar(255),
  rt_snd_vat numeric(15,3),
  vat_description varchar(255),
  vat_percent numeric(18,6),
  PRIMARY KEY (id)
);
CREATE TABLE safe_count_details (
  id integer,
  amount_type integer,
  guid varchar(255),
  quantity numeric(15,3),
  safe_count_guid varchar(255),
  safe_count_id integer,
  safe_count_item_id integer,
  value numeric(15,3),
  PRIMARY KEY (id)
);
CREATE TABLE safe_count_items (
  id integer,
  amount numeric(15,3),
  currency_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE safe_counts (
  id integer,
  bookkeeping_date timestamp,
  comment_text text,
  currency_id integer,
  guid varchar(255),
  operator_id integer,
  record_date timestamp,
  safe_id integer,
  till_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE safes (
  id integer,
  PRIMARY KEY (id)
);
CREATE TABLE scheduler_actionset (
  id integer,
  attachment_name varchar(255),
  code varchar(255),
  description varchar(255),
  email_subject varchar(255),
  on_error numeric(1),
  on_warning numeric(1),
  printer varchar(255),
  smtp_settings_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE scheduler_dll_params (
  id integer,
  combo_fill_sql text,
  default_value varchar(255),
  description varchar(255),
  dll_id integer,
  list_values varchar(255),
  multi_select varchar(255),
  name varchar(255),
  optional varchar(255),
  type integer,
  PRIMARY KEY (id)
);
CREATE TABLE scheduler_dlls (
  id integer,
  class varchar(255),
  description varchar(255),
  path varchar(255),
  scheduler_id integer,
  status integer,
  title varchar(255),
  type integer,
  version integer,
  PRIMARY KEY (id)
);
CREATE TABLE scheduler_job_history (
  execution varchar(255),
  job_id integer,
  jobset_id integer,
  result integer,
  result_message text
);
CREATE TABLE scheduler_jobset_details (
  id integer,
  action_id integer,
  dll_id integer,
  job_id integer,
  jobset_id integer,
  params_id integer,
  recip_group_id integer,
  timetable_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE scheduler_jobsets (
  id integer,
  code varchar(255),
  description varchar(255),
  scheduler_id integer,
  silence_emails numeric(1),
  status numeric(1),
  PRIMARY KEY (id)
);
CREATE TABLE scheduler_paramset (
  id integer,
  code varchar(255),
  description varchar(255),
  dll_id integer,
  scheduler_id integer,
  status integer,
  PRIMARY KEY (id)
);
CREATE TABLE scheduler_ps_values (
  id integer,
  parameter varchar(255),
  paramset_id integer,
  value varchar(255),
  PRIMARY KEY (id)
);
CREATE TABLE scheduler_recip_details (
  email varchar(255),
  recip_group_id integer
);
CREATE TABLE scheduler_recip_groups (
  id integer,
  code varchar(255),
  description varchar(255),
  PRIMARY KEY (id)
);
CREATE TABLE scheduler_report_params (
  id integer,
  operation_from varchar(255),
  operation_to varchar(255),
  operator_id integer,
  paramset_id integer,
  report_params_id integer,
  select_from varchar(255),
  select_to varchar(255),
  unit_from varchar(255),
  unit_to varchar(255),
  value_from numeric(15,3),
  value_to numeric(15,3),
  PRIMARY KEY (id)
);
CREATE TABLE scheduler_timetables (
  id integer,
  code varchar(255),
  description varchar(255),
  status integer,
  type integer,
  PRIMARY KEY (id)
);
CREATE TABLE schedulers (
  id integer,
  ip varchar(255),
  name varchar(255),
  port integer,
  PRIMARY KEY (id)
);
CREATE TABLE sco_admin_functions (
  function_code integer,
  sco_parameters_id integer
);
CREATE TABLE sco_help_pages (
  internal_page integer,
  page_name varchar(255),
  sco_parameters_id integer
);
CREATE TABLE sco_item_display (
  id integer,
  hide_line numeric(1),
  item_code varchar(255),
  till_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE sco_parameters (
  id integer,
  activate_card_pay numeric(1),
  activate_eft_pay numeric(1),
  activate_suspension numeric(1),
  art_pictures_size_height integer,
  art_pictures_size_width integer,
  enable_single_suspension numeric(1),
  groups_grid_cols varchar(255),
  groups_grid_rows integer,
  grp_pictures_size_height integer,
  grp_pictures_size_width integer,
  inactivity_timeout_secs varchar(255),
  items_grid_cols varchar(255),
  items_grid_rows integer,
  mnu_pictures_size_height integer,
  mnu_pictures_size_width integer,
  pictures_size integer,
  pictures_size_height integer,
  suspension_template_id integer,
  use_qty_description numeric(1),
  use_short_description numeric(1),
  used_group integer,
  PRIMARY KEY (id)
);
CREATE TABLE sco_shops_led_colors (
  blink varchar(255),
  blink_time_off varchar(255),
  blink_time_on varchar(255),
  blue varchar(255),
  green varchar(255),
  red varchar(255),
  sco_status integer,
  shop_id integer
);
CREATE TABLE sco_shops_status (
  alert numeric(1),
  blocking numeric(1),
  enabled numeric(1),
  sco_status integer,
  shop_id integer
);
CREATE TABLE sco_tablet_tills (
  sco_till_id integer,
  tablet_till_id integer
);
CREATE TABLE sco_tills_led_colors (
  blink varchar(255),
  blink_time_off varchar(255),
  blink_time_on varchar(255),
  blue varchar(255),
  green varchar(255),
  red varchar(255),
  sco_status integer,
  till_id integer
);
CREATE TABLE sco_tills_status (
  alert varchar(255),
  enabled numeric(1),
  sco_status integer,
  till_id integer
);
CREATE TABLE sco_visible_fields (
  field_name varchar(255),
  sco_parameters_id integer,
  table_name varchar(255)
);
CREATE TABLE secdisp_graphic_items (
  id integer,
  arrow_shape varchar(255),
  border_color integer,
  border_width integer,
  fill_color integer,
  graphic_type integer,
  height integer,
  line_direction varchar(255),
  location_x integer,
  location_y integer,
  radius varchar(255),
  second_display_id integer,
  width integer,
  PRIMARY KEY (id)
);
CREATE TABLE secdisp_info_texts (
  id integer,
  bg_color integer,
  bitmap_id integer,
  bitmap_position integer,
  border_color integer,
  border_style varchar(255),
  data_id integer,
  fg_color integer,
  font_attributes varchar(255),
  font_name varchar(255),
  font_size integer,
  function_num integer,
  height integer,
  location_x integer,
  location_y integer,
  second_display_id integer,
  text text,
  title_bg_color integer,
  title_fg_color integer,
  title_font_attributes varchar(255),
  title_font_name varchar(255),
  title_font_size integer,
  title_position integer,
  title_text text,
  width integer,
  PRIMARY KEY (id)
);
CREATE TABLE secdisp_item_columns (
  id integer,
  column_1_code integer,
  column_1_size integer,
  column_2_code integer,
  column_2_size integer,
  column_3_code integer,
  column_3_size integer,
  column_4_code integer,
  column_4_size integer,
  column_5_code integer,
  column_5_size integer,
  draw_separator numeric(1),
  item_code integer,
  second_display_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE secdisp_item_fonts (
  id integer,
  font_attributes integer,
  font_color integer,
  font_name varchar(255),
  font_size integer,
  hide_line numeric(1),
  item_code varchar(255),
  second_display_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE secdisp_parameters (
  id integer,
  background_color_1 integer,
  background_color_2 integer,
  bitmap_file bytea,
  bitmap_id integer,
  bitmap_position integer,
  icon_transparent numeric(1),
  op_display_bgcolor integer,
  op_display_fgcolor integer,
  op_display_height integer,
  op_display_width integer,
  op_display_x integer,
  op_display_y integer,
  second_display_id integer,
  selling_list_altcolor integer,
  selling_list_backcolor integer,
  selling_list_height integer,
  selling_list_scalefont numeric(1),
  selling_list_scrollsize integer,
  selling_list_width integer,
  selling_list_x integer,
  selling_list_y integer,
  PRIMARY KEY (id)
);
CREATE TABLE second_display_scheduling (
  id integer,
  day_of_week integer,
  end_time integer,
  second_display_id integer,
  start_time integer,
  till_id integer,
  valid_from timestamp,
  valid_to timestamp,
  PRIMARY KEY (id)
);
CREATE TABLE second_displays (
  id integer,
  aspect_ratio integer,
  code integer,
  description varchar(255),
  idle_distrset_id integer,
  idle_timeout integer,
  logout_distrset_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE security_parameters (
  id integer,
  security_webservice_url varchar(255),
  transaction_signing_required numeric(1),
  PRIMARY KEY (id)
);
CREATE TABLE sfa_activation_groups (
  articlegroup_id integer,
  sfa_id integer
);
CREATE TABLE shared_counters (
  id integer,
  code integer,
  confirm_offline_values numeric(1),
  cyclic_reset_value integer,
  description varchar(255),
  last_reset_date timestamp,
  last_value integer,
  max_value integer,
  reset_date timestamp,
  reset_value integer,
  visibility_criteria_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE shared_printer_bitmaps (
  bitmap_id integer,
  bitmap_index integer,
  shared_printer_id integer
);
CREATE TABLE shared_printer_overrides (
  from_shared_printer_id integer,
  till_id integer,
  to_shared_printer_id integer
);
CREATE TABLE shared_printers (
  id integer,
  additional_parameters text,
  code integer,
  description varchar(255),
  job_despool_interval integer,
  job_despool_timeout integer,
  printer_model integer,
  printer_port varchar(255),
  queue_polling_delay integer,
  queue_timeout integer,
  rf_redirection_printer_id integer,
  update_bitmaps integer,
  update_timestamp timestamp,
  visibility_criteria_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE shop_drawer_warnings (
  id integer,
  counter_type integer,
  currency_id integer,
  shop_id integer,
  warning_amount numeric(15,3),
  PRIMARY KEY (id)
);
CREATE TABLE shop_images (
  id integer,
  bitmap_file bytea,
  file_crc integer,
  image_number integer,
  shop_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE shop_kiosk_images (
  id integer,
  bitmap_file bytea,
  file_crc varchar(255),
  image_identifier text,
  shop_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE shop_online_assortment (
  id integer,
  article_id integer,
  is_valid integer,
  pricelevel_id integer,
  shop_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE shop_openings (
  day_of_week integer,
  end_time timestamp,
  shop_id integer,
  start_time timestamp
);
CREATE TABLE shop_owner_criteria (
  shop_owner_id integer,
  visibility_criteria_id integer
);
CREATE TABLE shop_owners (
  id integer,
  c_o varchar(255),
  city varchar(255),
  code varchar(255),
  country varchar(255),
  description varchar(255),
  email varchar(255),
  fax varchar(255),
  invoice_infos text,
  invoice_serial varchar(255),
  latitude varchar(255),
  longitude varchar(255),
  ond_connect_to_shop numeric(1),
  ond_date_time_type integer,
  ond_max_order_days integer,
  ond_shop_type integer,
  other_infos text,
  phone varchar(255),
  reset_counter_date timestamp,
  state varchar(255),
  street varchar(255),
  zensaro_invoice_counter integer,
  zensaro_invoice_email varchar(255),
  zip_code varchar(255),
  PRIMARY KEY (id)
);
CREATE TABLE shop_plevel_conversions (
  id integer,
  from_pricelevel_id integer,
  shop_id integer,
  to_pricelevel_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE shop_pricelevel_schedule (
  deploy_timestamp timestamp,
  is_deploy_enabled numeric(1),
  shop_id integer
);
CREATE TABLE shop_pricelevel_schedules (
  id integer,
  deploy_timestamp timestamp,
  is_deploy_enabled numeric(1),
  pricelevel_id integer,
  shop_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE shop_sco_images (
  id integer,
  bitmap_file bytea,
  file_crc varchar(255),
  image_identifier text,
  shop_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE shop_type_criteria (
  shop_type_id integer,
  visibility_criteria_id integer
);
CREATE TABLE shop_types (
  id integer,
  code varchar(255),
  description varchar(255),
  PRIMARY KEY (id)
);
CREATE TABLE shop_visibility_filter (
  childfilter varchar(255)
);
CREATE TABLE shoppl_menu_validities (
  day_of_week integer,
  menu_price_id integer,
  start_time timestamp
);
CREATE TABLE shops (
  id integer,
  address varchar(255),
  address1 varchar(255),
  address2 varchar(255),
  address3 varchar(255),
  alert_24hours_closing integer,
  alleria_zws_id integer,
  allow_no_network_closings integer,
  app_currency varchar(255),
  app_description varchar(255),
  app_ta_prodcenter_id integer,
  app_textual_openings text,
  approve_price_change numeric(1),
  auto_process_orders numeric(1),
  auto_process_orders_till_id integer,
  card_advanced_generation numeric(1),
  cashflow_annual_day integer,
  cashflow_enable_time timestamp,
  cashflow_enabled numeric(1),
  cashflow_monthly_day integer,
  cashflow_time integer,
  cashflow_weekly_day integer,
  city varchar(255),
  code varchar(20),
  company_name varchar(255),
  country varchar(255),
  cover_article_id integer,
  default_vat_id integer,
  deny_modification_template numeric(1),
  description varchar(255),
  dietary_disable_buttons numeric(1),
  drawer_cash_mode integer,
  drawer_cheques_details numeric(1),
  drawer_count_retries integer,
  drawer_count_template_id integer,
  drawer_creditcards_details numeric(1),
  drawer_filter_payments numeric(1),
  drawer_journal_template_id integer,
  enable_images_reminders integer,
  encrypt_local_db numeric(1),
  end_of_day_offset numeric(15,3),
  extra_infos text,
  final_drawer_count_mandatory numeric(1),
  force_24hours_closing integer,
  initial_drawer_count_mandatory numeric(1),
  interval_24hours_closing integer,
  is_enabled_for_export numeric(1),
  is_open numeric(1),
  is_voice_order_active numeric(1),
  kiosk_admin_pwd varchar(255),
  kiosk_art_picsize_height integer,
  kiosk_art_picsize_width integer,
  kiosk_grp_picsize_height integer,
  kiosk_grp_picsize_width integer,
  kiosk_mnu_picsize_height integer,
  kiosk_mnu_picsize_width integer,
  kiosk_operator_id integer,
  local_db_encryption_key text,
  location_id integer,
  max_cash_difference numeric(15,3),
  mobile_devices_send_db numeric(1),
  naf_code varchar(255),
  notes1 text,
  notes2 text,
  ond_date_time_type integer,
  ond_shop_type integer,
  operator_closings_period integer,
  operator_multiple_login numeric(1),
  p2p_protocol_type integer,
  partial_localdb_art_days integer,
  partial_localdb_cust_days integer,
  paypal_api_password varchar(255),
  paypal_api_signature varchar(255),
  paypal_api_userid varchar(255),
  prepay_article_mode integer,
  prepay_article_vat_id integer,
  prepay_cash_reval_id integer,
  prepay_credit_card_reval_id integer,
  prepay_recharge_vat_id integer,
  prepay_vat_id integer,
  prepay_vatcoll_article_id integer,
  prepay_voucher_reval_id integer,
  primary_closing_type integer,
  print_order_inv_template_id integer,
  print_order_template_id integer,
  print_transaction_barcode numeric(1),
  reopen_24hours_closing integer,
  rf_ms_deact_divideby varchar(255),
  rf_ms_deact_fractionate varchar(255),
  rider_delivery_hall_id integer,
  safe_id integer,
  sco_admin_pwd varchar(255),
  sco_art_picsize_height integer,
  sco_art_picsize_width integer,
  sco_grp_picsize_height integer,
  sco_grp_picsize_width integer,
  sco_mnu_picsize_height integer,
  sco_mnu_picsize_width integer,
  sco_operator_id integer,
  secondary_closing_type integer,
  self_delivery_hall_id integer,
  service_type integer,
  siret_number integer,
  ta_max_modification_time integer,
  ta_time_to_prod_centers integer,
  takeaway_override_hours numeric(1),
  takeway_enabled numeric(1),
  tcp_connection_timeout integer,
  tr_no_offline_checklist varchar(255),
  tva_number integer,
  use_p2p_static_addresses numeric(1),
  vat numeric(15,3),
  vat_exemption_priority integer,
  voucher_balance_vat_id integer,
  voucher_diff_recharge integer,
  voucher_invoice_vat_id integer,
  websocket_auth_password varchar(255),
  websocket_auth_username varchar(255),
  zip_code varchar(255),
  PRIMARY KEY (id)
);
CREATE TABLE shops_shop_owners (
  id integer,
  shop_id integer,
  shop_owner_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE shops_shop_types (
  id integer,
  shop_id integer,
  shop_type_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE skin_icons (
  id integer,
  bitmap_file bytea,
  icon_identifier integer,
  skin_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE skins (
  id integer,
  background_color_1 integer,
  background_color_2 integer,
  borderless_dialogs numeric(1),
  code varchar(255),
  description varchar(255),
  font_name varchar(255),
  info_border_style integer,
  info_cont_bg_color integer,
  info_cont_border_color integer,
  info_cont_fg_color integer,
  info_cont_font_name varchar(255),
  info_title_bg_color integer,
  info_title_fg_color integer,
  info_title_font_name varchar(255),
  input_bg_color integer,
  input_fg_color integer,
  input_font_name varchar(255),
  key_bg_color integer,
  key_border_color integer,
  key_border_width integer,
  key_corner_bottomleft numeric(1),
  key_corner_bottomright numeric(1),
  key_corner_radius integer,
  key_corner_topleft numeric(1),
  key_corner_topright numeric(1),
  key_draw_borders numeric(1),
  key_draw_shadow numeric(1),
  key_fg_color integer,
  key_fill_mode integer,
  key_font_name varchar(255),
  op_display_bgcolor integer,
  op_display_fgcolor integer,
  selling_list_altcolor integer,
  selling_list_backcolor integer,
  sellinglist_font_name varchar(255),
  text_bg_color integer,
  text_fg_color integer,
  PRIMARY KEY (id)
);
CREATE TABLE smtp_settings (
  id integer,
  code varchar(255),
  description varchar(255),
  enable_ssl numeric(1),
  enable_ssl_backup numeric(1),
  mail_sender varchar(255),
  smtp_password varchar(255),
  smtp_password_backup varchar(255),
  smtp_port integer,
  smtp_port_backup integer,
  smtp_server varchar(255),
  smtp_server_backup varchar(255),
  smtp_username varchar(255),
  smtp_username_backup varchar(255),
  PRIMARY KEY (id)
);
CREATE TABLE sp_setup (
  id integer,
  accept_payment_if_equal numeric(1),
  database_type integer,
  meal_voucher_enabled numeric(1),
  meal_voucher_payment_id integer,
  meal_voucher_voucher_id integer,
  satispay_creditcard_id integer,
  satispay_payment_id integer,
  sp_endpoint varchar(255),
  PRIMARY KEY (id)
);
CREATE TABLE sp_tokens (
  id integer,
  assigned_dt timestamp,
  assigned_to_till_id integer,
  shop_id integer,
  token text,
  PRIMARY KEY (id)
);
CREATE TABLE ss_client_keys (
  id integer,
  issue_date timestamp,
  public_key_xml text,
  ss_client_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE ss_clients (
  id integer,
  client_identifier varchar(255),
  security_registration_limit timestamp,
  security_status integer,
  PRIMARY KEY (id)
);
CREATE TABLE su_customers (
  card_num varchar(50),
  creation_timestamp timestamp,
  last_update_timestamp timestamp,
  shop_id integer,
  transaction_data text
);
CREATE TABLE su_tables (
  guid varchar(255),
  last_operation_till_id integer,
  subtotal numeric(15,3),
  table_id integer
);
CREATE TABLE subs_activation_groups (
  subsidy_id integer
);
CREATE TABLE subsidies (
  id integer,
  allow_manual_discounts numeric(1),
  balance_article_id integer,
  check_amount numeric(15,3),
  check_period integer,
  code integer,
  credit_cards numeric(1),
  description varchar(255),
  discount_id integer,
  fixed_share_amount numeric(15,3),
  fixed_share_article_id integer,
  fixed_share_popup_layer_id integer,
  identification_cards numeric(1),
  is_valid numeric(1),
  lunch_value_from numeric(15,3),
  lunch_value_to numeric(15,3),
  meal_article_id integer,
  meal_article_popup_layer_id integer,
  no_warning_messages numeric(1),
  notes1 text,
  notes2 text,
  payment_id integer,
  prepayment_cards numeric(1),
  pricelevel_id integer,
  prompt_amount numeric(1),
  scaling_period integer,
  season_end_day integer,
  season_start_day integer,
  subsidy_type integer,
  validity_period integer,
  visibility_criteria_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE subsidy_conversions (
  day_of_week integer,
  end_time timestamp,
  from_subsidy_id integer,
  shop_id integer,
  start_time timestamp,
  to_subsidy_id integer
);
CREATE TABLE subsidy_fixed_articles (
  id integer,
  apply_suppl_passages numeric(1),
  article_id integer,
  article_type integer,
  fixed_amount numeric(15,3),
  is_amt_distributed integer,
  is_following_passage numeric(1),
  payment_amount numeric(15,3),
  payment_id integer,
  subsidy_group_id integer,
  subsidy_group_percent numeric(18,6),
  subsidy_group_type integer,
  subsidy_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE subsidy_groups (
  id integer,
  group_id integer,
  is_following_passage numeric(1),
  subsidized_percent numeric(18,6),
  subsidy_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE subsidy_lunchval_overrides (
  id integer,
  article_id integer,
  lunch_value numeric(15,3),
  menu_id integer,
  subsidy_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE subsidy_validities (
  id integer,
  day_of_week integer,
  end_time integer,
  max_passages_num integer,
  start_time integer,
  subsidy_amount numeric(15,3),
  subsidy_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE supplements (
  id integer,
  article_id integer,
  menu_id integer,
  price numeric(15,3),
  pricelevel_id integer,
  supplement_id integer,
  valid_from timestamp,
  valid_to timestamp,
  PRIMARY KEY (id)
);
CREATE TABLE support_ftp (
  id integer,
  ftp_passwd varchar(255),
  ftp_password varchar(255),
  ftp_port integer,
  ftp_server varchar(255),
  ftp_username varchar(255),
  PRIMARY KEY (id)
);
CREATE TABLE support_mail_receivers (
  mail_address varchar(255)
);
CREATE TABLE support_params (
  id integer,
  enable_ssl numeric(1),
  ftp_upload numeric(1),
  mail_sender varchar(255),
  smtp_password varchar(255),
  smtp_port integer,
  smtp_server varchar(255),
  smtp_settings_id integer,
  smtp_username varchar(255),
  PRIMARY KEY (id)
);
CREATE TABLE sysparam_rounded_payments (
  id integer,
  payment_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE system_languages (
  enabled numeric(1),
  language_id integer,
  main_language numeric(1)
);
CREATE TABLE system_parameters (
  id integer,
  activity_log_days integer,
  admin_log_days integer,
  age_check_from_card numeric(1),
  ahead_download_days integer,
  archiving_file varchar(255),
  articles_auto_number varchar(255),
  auto_refresh integer,
  barcode_counter bigint,
  barcode_is_substitute numeric(1),
  barcode_prefix varchar(255),
  barcode_type integer,
  cashback_payment_id integer,
  cashflow_end_time integer,
  cashflow_interval integer,
  cashflow_start_time integer,
  check_signature_plugin integer,
  closed_shifts_days integer,
  connect_to_ls varchar(255),
  consider_seat_number numeric(1),
  country integer,
  coupon_whitelist_days integer,
  customer_qsr_gtnasp_id integer,
  date_format integer,
  date_separator varchar(255),
  decimal_separator varchar(255),
  decimals_allowed numeric(1),
  dev_chk_seconds_interval integer,
  dietary_allergens_id integer,
  dietary_nutr_values_id integer,
  dietary_other_info_id integer,
  dietary_properties_id integer,
  display_currency_symbol integer,
  distr_group_file_prefix varchar(255),
  empty_drawer_count_is_dummy numeric(1),
  enable_images_reminders numeric(1),
  expense_note_article_id integer,
  expired_placeholder_conv_days integer,
  housekeeping_time integer,
  incomplete_menu_article_id integer,
  journal_days integer,
  keyboardlayout2_id integer,
  local_currency_description varchar(255),
  local_setup_examples varchar(255),
  log_active_operators numeric(1),
  log_login_logout numeric(1),
  multi_country numeric(1),
  multisplit_columns integer,
  multisplit_rows integer,
  num_decimals integer,
  optional_decimals integer,
  partial_reversal_multishop numeric(1),
  pay_diff_article_vat_free numeric(1),
  pay_difference_article_id integer,
  pay_difference_discount_id integer,
  pay_round_factor numeric(18,6),
  pay_rounding_method integer,
  price_change_by_bookdate numeric(1),
  printout_data_days integer,
  rep_hr_show_code_only numeric(1),
  round_factor numeric(18,6),
  save_serialized_trans numeric(1),
  serialized_transactions_days integer,
  show_credit_balance numeric(1),
  show_credit_card_num numeric(1),
  show_customer_name numeric(1),
  show_prepay_balance numeric(1),
  show_prepay_card_num numeric(1),
  split_balance_article_id integer,
  supplements_to_bottom numeric(1),
  system_currency_symbol varchar(255),
  thousand_separator varchar(255),
  time_format integer,
  time_separator varchar(255),
  time_zone_id integer,
  timezone varchar(255),
  trace_days integer,
  transaction_days integer,
  use_p2p_subsidies numeric(1),
  voucher_difference_article_id integer,
  voucher_invoice_vat_id integer,
  zwond_qsr_tech_article_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE table_groups (
  id integer,
  code integer,
  description varchar(255),
  visibility_criteria_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE table_icons (
  id integer,
  bitmap_file bytea,
  code integer,
  description varchar(255),
  file_crc integer,
  icon_type integer,
  transparent numeric(1),
  PRIMARY KEY (id)
);
CREATE TABLE table_texts (
  id integer,
  position_x integer,
  position_y integer,
  table_id integer,
  text_type integer,
  PRIMARY KEY (id)
);
CREATE TABLE tables_elements (
  id integer,
  icon_id integer,
  position_height integer,
  position_width integer,
  position_x integer,
  position_y integer,
  table_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE tables_texts (
  id integer,
  position_x integer,
  position_y integer,
  table_id integer,
  text_type integer,
  PRIMARY KEY (id)
);
CREATE TABLE takeaway_openings (
  day_of_week integer,
  end_time timestamp,
  shop_id integer,
  start_time timestamp
);
CREATE TABLE tax_override_items (
  id integer,
  article_id integer,
  excluded numeric(1),
  group_id integer,
  group_letter integer,
  optional numeric(1),
  tax_override_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE tax_overrides (
  id integer,
  code varchar(255),
  description varchar(255),
  from_tax_id integer,
  max_amount numeric(15,3),
  min_quantity integer,
  override_company_id integer,
  override_pricelevel_id integer,
  override_priority integer,
  to_tax_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE taxfree_list_details (
  id integer,
  article_id integer,
  taxfree_list_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE taxfree_lists (
  id integer,
  code integer,
  description varchar(255),
  trigger_qty integer,
  vat_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE tcposapi_params (
  id integer,
  credit_payment_id integer,
  debitor_payment_behavior integer,
  payment_id integer,
  permission_profile_id integer,
  prepay_payment_id integer,
  region_id integer,
  shop_id integer,
  visibility_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE template_item_columns (
  id integer,
  column_1_code integer,
  column_1_size integer,
  column_2_code integer,
  column_2_size integer,
  column_3_code integer,
  column_3_size integer,
  column_4_code integer,
  column_4_size integer,
  column_5_code integer,
  column_5_size integer,
  draw_separator numeric(1),
  item_code varchar(255),
  till_template_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE template_item_fonts (
  id integer,
  font_attributes varchar(255),
  font_color integer,
  font_name varchar(255),
  font_size integer,
  item_code varchar(255),
  till_template_id integer,
  use_skin_font numeric(1),
  PRIMARY KEY (id)
);
CREATE TABLE till_actions (
  action_function integer,
  till_action integer,
  till_id integer
);
CREATE TABLE till_enhanced_keys (
  id integer,
  access_level integer,
  apply_skin numeric(1),
  bg_color integer,
  bitmap_id integer,
  bitmap_position integer,
  bitmap_sizemode text,
  bitmap_transparency text,
  border_color integer,
  border_width integer,
  bottom_border numeric(1),
  corner_bottomleft numeric(1),
  corner_bottomright numeric(1),
  corner_radius varchar(255),
  corner_topleft numeric(1),
  corner_topright numeric(1),
  data_id integer,
  draw_borders numeric(1),
  draw_shadow numeric(1),
  fg_color integer,
  fill_mode integer,
  font_attributes varchar(255),
  font_name varchar(255),
  font_size integer,
  function_num integer,
  height integer,
  key_text text,
  layer_num integer,
  left_border numeric(1),
  location_x integer,
  location_y integer,
  right_border numeric(1),
  secondary_data_id integer,
  text_area text,
  till_id integer,
  top_border numeric(1),
  width integer,
  PRIMARY KEY (id)
);
CREATE TABLE till_events (
  event_time timestamp,
  till_id integer
);
CREATE TABLE till_extra_printers (
  printer_model integer,
  shared_printer_id integer,
  till_id integer
);
CREATE TABLE till_graphic_items (
  id integer,
  arrow_shape varchar(255),
  border_color integer,
  border_width integer,
  fill_color integer,
  graphic_type integer,
  height integer,
  layer_num integer,
  line_direction varchar(255),
  location_x integer,
  location_y integer,
  radius varchar(255),
  till_id integer,
  width integer,
  PRIMARY KEY (id)
);
CREATE TABLE till_halls (
  id integer,
  hall_id integer,
  till_id integer,
  used integer,
  PRIMARY KEY (id)
);
CREATE TABLE till_info_texts (
  id integer,
  apply_skin numeric(1),
  bg_color integer,
  bitmap_id integer,
  bitmap_position integer,
  border_color integer,
  border_style varchar(255),
  data_id integer,
  fg_color integer,
  font_attributes varchar(255),
  font_name varchar(255),
  font_size integer,
  function_num integer,
  height integer,
  layer_num integer,
  location_x integer,
  location_y integer,
  text text,
  till_id integer,
  title_bg_color integer,
  title_fg_color integer,
  title_font_attributes varchar(255),
  title_font_name varchar(255),
  title_font_size integer,
  title_position integer,
  title_text text,
  width integer,
  PRIMARY KEY (id)
);
CREATE TABLE till_item_fonts (
  item_code varchar(255),
  till_id integer
);
CREATE TABLE till_keys (
  id integer,
  access_level integer,
  bg_color integer,
  bitmap_id integer,
  bitmap_position integer,
  border_color integer,
  data_id integer,
  expanded_x numeric(1),
  expanded_y numeric(1),
  fg_color integer,
  font_attributes varchar(255),
  font_name varchar(255),
  font_size integer,
  function_num integer,
  key_num integer,
  key_text text,
  layer_num integer,
  secondary_data_id integer,
  till_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE till_kiosk_pricelevels (
  id integer,
  pricelevel_id integer,
  till_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE till_layer_parameters (
  id integer,
  apply_skin numeric(1),
  background_color_1 integer,
  background_color_2 integer,
  bitmap_file bytea,
  bitmap_id integer,
  bitmap_position integer,
  display_apply_skin numeric(1),
  icon_transparent numeric(1),
  label varchar(255),
  layer_num integer,
  listbox_apply_skin numeric(1),
  op_display_bgcolor integer,
  op_display_fgcolor integer,
  op_display_height integer,
  op_display_width integer,
  op_display_x integer,
  op_display_y integer,
  print_buttons_height integer,
  print_buttons_width integer,
  print_buttons_x integer,
  print_buttons_y integer,
  printbtn_bg_color integer,
  printbtn_fg_color integer,
  selling_list_altcolor integer,
  selling_list_backcolor integer,
  selling_list_height integer,
  selling_list_scalefont numeric(1),
  selling_list_scrollsize integer,
  selling_list_width integer,
  selling_list_x integer,
  selling_list_y integer,
  till_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE till_layer_scheduling (
  id integer,
  end_time integer,
  layer_id integer,
  start_time integer,
  till_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE till_monitor_messages (
  id integer,
  message text,
  till_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE till_pay_printer_overrides (
  payment_id integer,
  printout_type integer,
  till_id integer
);
CREATE TABLE till_permissions (
  id integer,
  function_name varchar(255),
  max_occurrences integer,
  permission numeric(1),
  permission_profile_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE till_printer_bitmaps (
  id integer,
  bitmap_id integer,
  bitmap_index integer,
  till_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE till_prodcenter_overrides (
  from_prod_center_id integer,
  till_id integer,
  to_prod_center_id integer
);
CREATE TABLE till_sco_pricelevels (
  id integer,
  pricelevel_id integer,
  till_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE till_template_keys (
  id integer,
  access_level integer,
  bg_color integer,
  bitmap_id integer,
  bitmap_position integer,
  border_color integer,
  data_id integer,
  expanded_x numeric(1),
  expanded_y numeric(1),
  fg_color integer,
  font_attributes varchar(255),
  font_name varchar(255),
  font_size integer,
  function_num integer,
  key_num integer,
  key_text text,
  layer_num integer,
  secondary_data_id integer,
  till_template_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE till_template_scheduling (
  id integer,
  day_of_week integer,
  end_time integer,
  start_time integer,
  till_id integer,
  till_layer_num integer,
  till_template_id integer,
  valid_from timestamp,
  valid_to timestamp,
  PRIMARY KEY (id)
);
CREATE TABLE till_status_data (
  lasttrans_timestamp timestamp,
  onoff numeric(1),
  reloaddb_timestamp timestamp,
  till_id integer
);
CREATE TABLE till_templates (
  id integer,
  aspect_ratio integer,
  code integer,
  description varchar(255),
  is_owner_template numeric(1),
  owner_template_id integer,
  show_currency_on_selling_list numeric(1),
  skin_id integer,
  till_type integer,
  visibility_criteria_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE till_tpl_pl_planning_switches (
  id integer,
  pricelevel_id integer,
  switch_date timestamp,
  till_id integer,
  till_template_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE tills (
  id integer,
  amount_value1 integer,
  amount_value2 integer,
  amount_value3 integer,
  amount_value4 integer,
  ask_guests_number integer,
  assigned_dt timestamp,
  auto_swap numeric(1),
  bill_footer varchar(255),
  bill_header varchar(255),
  bill_template_id integer,
  billrcpt_restart_number integer,
  billrcpt_restart_number_mode integer,
  business_channel integer,
  cardloader_closing_template_id integer,
  cardloader_printmode integer,
  cardloader_withdrawal_id integer,
  code varchar(20),
  concept_store_id integer,
  course_display_mode numeric(1),
  credit_card_tip_article_id integer,
  ddb_query_enabled numeric(1),
  default_guests_num integer,
  default_layer integer,
  default_layer_return integer,
  default_pricelevel_id integer,
  default_profit_center_id integer,
  description varchar(255),
  dev_health_check_enabled numeric(1),
  display_customer_closed1 varchar(255),
  display_customer_closed2 varchar(255),
  display_customer_sale1 varchar(255),
  display_customer_sale2 varchar(255),
  display_operator_sale1 varchar(255),
  display_operator_sale2 varchar(255),
  dont_print_empty_transactions numeric(1),
  dump_closing numeric(1),
  dump_transaction numeric(1),
  enabled numeric(1),
  fast_logout numeric(1),
  fiscal_register_id varchar(255),
  fiscal_template_id integer,
  force_pricelevel numeric(1),
  force_table_usage numeric(1),
  guid varchar(255),
  inactivity_timeout integer,
  inv_fisc_data_mandatory numeric(1),
  invoice_counter_id integer,
  invoice_template_id integer,
  is_loyalty numeric(1) DEFAULT 0,
  is_order_taking_only numeric(1),
  job_template_id integer,
  journal_template_id integer,
  last_qrcode text,
  local_db_articles numeric(1),
  local_db_cards numeric(1),
  local_db_transactions numeric(1),
  login_mode integer,
  logout_timeout integer,
  mac_address varchar(255),
  max_line_amount numeric(15,3),
  monitor_divide_arts numeric(1),
  monitor_hide_empty numeric(1),
  monitor_printbills integer,
  monitor_show_courses numeric(1),
  monitor_show_onhold numeric(1),
  monitor_template_id integer,
  monitor_warntimeout integer,
  multiple_item_quantity_mode numeric(1),
  no_drawer numeric(1),
  no_subsidies numeric(1),
  notes1 text,
  ond_default_till numeric(1),
  ond_printer_auto numeric(1),
  p2p_database_minutes integer,
  p2p_ip_address varchar(255),
  pat_bill_template_id integer,
  pat_cash_payment_id integer,
  pat_credit_payment_id integer,
  pat_preprint_template_id integer,
  pause_timeout integer,
  plugin_set_id integer,
  prepay_value1 integer,
  prepay_value2 integer,
  prepay_value3 integer,
  prepay_value4 integer,
  print_joined numeric(1),
  printout_mandatory numeric(1),
  production_centers_counter_id integer,
  qrcode_apply_network_param numeric(1),
  qrcode_computer_name text,
  qrcode_connection_string text,
  qrcode_default_gateway text,
  qrcode_dns_server text,
  qrcode_ip_address text,
  qrcode_subnet_mask text,
  receipt_counter_id integer,
  receipt_template_id integer,
  save_item_pricelevel numeric(1),
  sco_used_group varchar(255),
  sco_version integer,
  second_display_id integer,
  shop_id integer,
  show_articles_number numeric(1),
  show_course_order numeric(1),
  show_seat_number numeric(1),
  show_tables_form numeric(1),
  suspend_operator numeric(1),
  table_form_user_interface integer,
  text_parameters text,
  till_template_id integer,
  till_type integer,
  total_timeout integer,
  transnum_counter_id integer,
  vending_vat_id integer,
  websocket_auth_password varchar(255),
  websocket_auth_username varchar(255),
  PRIMARY KEY (id)
);
CREATE TABLE tills_local_setup (
  id integer,
  enabled numeric(1),
  till_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE tills_local_setup_details (
  local_setup_id integer
);
CREATE TABLE tilltpl_abc_areas (
  id integer,
  abc_area_id integer,
  height integer,
  layer_num integer,
  location_x integer,
  location_y integer,
  till_template_id integer,
  width integer,
  PRIMARY KEY (id)
);
CREATE TABLE tilltpl_device_area_items (
  id integer,
  custom_bitmap_id integer,
  device_text text,
  device_type integer,
  order_num integer,
  show_text numeric(1),
  tilltpl_device_area_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE tilltpl_device_areas (
  id integer,
  bg_color integer,
  disabled_color integer,
  disabled_color_opacity varchar(255),
  error_color integer,
  error_color_opacity text,
  fg_color integer,
  font_attributes varchar(255),
  font_name varchar(255),
  font_size integer,
  height integer,
  image_size integer,
  layer_num integer,
  location_x integer,
  location_y integer,
  ok_color integer,
  ok_color_opacity varchar(255),
  till_template_id integer,
  warning_color integer,
  warning_color_opacity varchar(255),
  width integer,
  PRIMARY KEY (id)
);
CREATE TABLE tilltpl_enhanced_keys (
  id integer,
  access_level integer,
  apply_skin numeric(1),
  bg_color integer,
  bitmap_id integer,
  bitmap_position integer,
  bitmap_sizemode text,
  bitmap_transparency text,
  border_color integer,
  border_width integer,
  bottom_border numeric(1),
  corner_bottomleft numeric(1),
  corner_bottomright numeric(1),
  corner_radius varchar(255),
  corner_topleft numeric(1),
  corner_topright numeric(1),
  data_id integer,
  draw_borders numeric(1),
  draw_shadow numeric(1),
  fg_color integer,
  fill_mode integer,
  font_attributes varchar(255),
  font_name varchar(255),
  font_size integer,
  function_num integer,
  height integer,
  key_text text,
  layer_num integer,
  left_border numeric(1),
  location_x integer,
  location_y integer,
  right_border numeric(1),
  secondary_data_id integer,
  text_area text,
  till_template_id integer,
  top_border numeric(1),
  width integer,
  PRIMARY KEY (id)
);
CREATE TABLE tilltpl_graphic_items (
  id integer,
  arrow_shape varchar(255),
  border_color integer,
  border_width integer,
  fill_color integer,
  graphic_type integer,
  height integer,
  layer_num integer,
  line_direction varchar(255),
  location_x integer,
  location_y integer,
  radius varchar(255),
  till_template_id integer,
  width integer,
  PRIMARY KEY (id)
);
CREATE TABLE tilltpl_info_texts (
  id integer,
  apply_skin numeric(1),
  bg_color integer,
  bitmap_id integer,
  bitmap_position integer,
  border_color integer,
  border_style varchar(255),
  data_id integer,
  fg_color integer,
  font_attributes varchar(255),
  font_name varchar(255),
  font_size integer,
  function_num integer,
  height integer,
  layer_num integer,
  location_x integer,
  location_y integer,
  text text,
  till_template_id integer,
  title_bg_color integer,
  title_fg_color integer,
  title_font_attributes varchar(255),
  title_font_name varchar(255),
  title_font_size integer,
  title_position integer,
  title_text text,
  width integer,
  PRIMARY KEY (id)
);
CREATE TABLE tilltpl_inheritable_layers (
  id integer,
  is_inheritable numeric(1),
  layer_num integer,
  till_template_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE tilltpl_layer_parameters (
  id integer,
  apply_skin numeric(1),
  background_color_1 integer,
  background_color_2 integer,
  bitmap_file bytea,
  bitmap_id integer,
  bitmap_position integer,
  display_apply_skin numeric(1),
  icon_transparent numeric(1),
  label varchar(255),
  layer_num integer,
  listbox_apply_skin numeric(1),
  op_display_bgcolor integer,
  op_display_fgcolor integer,
  op_display_height integer,
  op_display_width integer,
  op_display_x integer,
  op_display_y integer,
  print_buttons_height integer,
  print_buttons_width integer,
  print_buttons_x integer,
  print_buttons_y integer,
  printbtn_bg_color integer,
  printbtn_fg_color integer,
  selling_list_altcolor integer,
  selling_list_backcolor integer,
  selling_list_height integer,
  selling_list_scalefont numeric(1),
  selling_list_scrollsize integer,
  selling_list_width integer,
  selling_list_x integer,
  selling_list_y integer,
  till_template_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE tilltplenh_keys_scheduling (
  id integer,
  data_id integer,
  from_date timestamp,
  function_num integer,
  key_id integer,
  key_text text,
  secondary_data_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE time_zone_dst (
  id integer,
  dst_offset numeric(15,3),
  time_zone_id integer,
  valid_from timestamp,
  valid_to timestamp,
  PRIMARY KEY (id)
);
CREATE TABLE time_zones (
  id integer,
  code integer,
  description varchar(255),
  time_zone_offset numeric(15,3),
  PRIMARY KEY (id)
);
CREATE TABLE trans_article_discounts (
  article_hash_code varchar(255),
  discount_hash_code varchar(255),
  obrolix_promotion_code varchar(255),
  transaction_id integer
);
CREATE TABLE trans_articles (
  article_id integer,
  causal_id integer,
  causal_operator_id integer,
  delete_operator_id integer,
  discount numeric(15,3),
  hash_code varchar(255),
  menu_id integer,
  not_printed numeric(1),
  operator_id integer,
  owner_hash_code varchar(255),
  price numeric(15,3),
  pricelevel_id integer,
  profit_center_activity_id integer,
  profit_center_id integer,
  promotion_discount numeric(15,3),
  qty_weight numeric(15,3),
  reference_price numeric(15,3),
  service numeric(15,3),
  service_percent numeric(18,6),
  taxable_amount numeric(15,3),
  transaction_id integer,
  uom_id integer,
  vat_id integer,
  vat_percent numeric(18,6)
);
CREATE TABLE trans_calrafen_transactions (
  business_channel integer,
  concept_store_id integer,
  profit_center_id integer,
  transaction_id integer
);
CREATE TABLE trans_card_transfers (
  card_num_from varchar(50),
  card_num_to varchar(50),
  operator_id integer,
  till_id integer,
  transaction_id integer,
  transfer_timestamp timestamp
);
CREATE TABLE trans_cards (
  additional_card_num varchar(50),
  balance_on_card numeric(1),
  bonus_amount numeric(15,3),
  bonus_balance numeric(15,3),
  bonus_balance_delete numeric(15,3),
  bonus_load numeric(15,3),
  card_num_manual_input varchar(50),
  card_type integer,
  cash_amount numeric(15,3),
  cash_balance numeric(15,3),
  cash_balance_delete numeric(15,3),
  cash_load numeric(15,3),
  company_id integer,
  cost_center_id integer,
  credit_balance numeric(15,3),
  credit_balance_delete numeric(15,3),
  cust_cost_center_id integer,
  customer_code varchar(255),
  hash_code varchar(255),
  operation_num integer,
  operation_num_delete varchar(255),
  prepay_mode integer,
  prepay_vat_percent numeric(18,6),
  transaction_id integer,
  voucher_amount numeric(15,3),
  voucher_balance numeric(15,3),
  voucher_balance_delete numeric(15,3),
  voucher_load numeric(15,3),
  wildcard_customer_id integer
);
CREATE TABLE trans_discounts (
  amount numeric(15,3),
  discount_id integer,
  discount_timestamp timestamp,
  hash_code varchar(255),
  operator_id integer,
  promotion_id integer,
  quantity numeric(15,3),
  supervisor_id integer,
  transaction_id integer
);
CREATE TABLE trans_fiscal_data (
  asset varchar(255),
  birth_city varchar(255),
  birth_country varchar(255),
  birth_date timestamp,
  birth_district varchar(255),
  birth_zip varchar(255),
  company varchar(255),
  fiscal_code varchar(255),
  fiscal_vat_number varchar(255),
  gender varchar(255),
  legal_denomination varchar(255),
  legal_name varchar(255),
  name varchar(255),
  regoff_city varchar(255),
  regoff_country varchar(255),
  regoff_district varchar(255),
  regoff_street varchar(255),
  regoff_zip varchar(255),
  resid_city varchar(255),
  resid_country varchar(255),
  resid_district varchar(255),
  resid_street varchar(255),
  resid_zip varchar(255),
  surname varchar(255),
  taxres_city varchar(255),
  taxres_country varchar(255),
  taxres_district varchar(255),
  taxres_street varchar(255),
  taxres_zip varchar(255),
  transaction_id integer
);
CREATE TABLE trans_frontend_logs (
  article_comment_id integer,
  article_id integer,
  card_num varchar(50),
  currency_id integer,
  description varchar(255),
  discount_id integer,
  function_name varchar(255),
  hall_id integer,
  item_hash_code integer,
  menu_id integer,
  operator_id integer,
  payment_id integer,
  permission_operator_id integer,
  promotion_id integer,
  quantity numeric(15,3),
  shop_id integer,
  subsidy_id integer,
  table_guid varchar(255),
  table_id integer,
  till_id integer,
  timestamp timestamp,
  total_amount numeric(15,3),
  transaction_id integer,
  vat_id integer
);
CREATE TABLE trans_interfaces (
  creation_timestamp timestamp,
  message_type text,
  owner_hash_code integer,
  plugin_message text,
  plugin_name varchar(255),
  transaction_id integer
);
CREATE TABLE trans_loyalty_coupons (
  coupon_code varchar(255),
  description varchar(255),
  is_valid numeric(1),
  promotion_code varchar(255),
  status varchar(255),
  transaction_id integer
);
CREATE TABLE trans_loyalty_customers (
  card_num varchar(255),
  email varchar(255),
  first_name varchar(255),
  last_name varchar(255),
  original_points numeric(15,3),
  transaction_id integer
);
CREATE TABLE trans_loyalty_statuses (
  hash_code varchar(255),
  last_send_timestamp timestamp,
  message text,
  send_status numeric(1),
  transaction_id integer,
  transaction_type integer
);
CREATE TABLE trans_loyalty_vouchers (
  description varchar(255),
  is_exclusive numeric(1),
  transaction_id integer,
  voucher_burn_code varchar(255),
  voucher_code varchar(255)
);
CREATE TABLE trans_menus (
  amount numeric(15,3),
  delete_operator_id integer,
  discount numeric(15,3),
  hash_code varchar(255),
  menu_id integer,
  pricelevel_id integer,
  promotion_discount numeric(15,3),
  qty numeric(15,3),
  transaction_id integer,
  vat_id integer,
  vat_percent numeric(18,6)
);
CREATE TABLE trans_obrolix_status (
  attempts integer,
  event_data text,
  residual_attempts integer,
  status integer,
  transaction_id integer
);
CREATE TABLE trans_payback (
  card_payback varchar(255),
  date_extract timestamp,
  date_undo timestamp,
  extract varchar(255),
  transaction_id integer
);
CREATE TABLE trans_payments (
  amount numeric(15,3),
  bonus_load numeric(15,3),
  credit_card_authorization_date timestamp,
  credit_card_authorization_num varchar(50),
  credit_card_id integer,
  credit_card_manual_input numeric(15,3),
  credit_card_num varchar(50),
  credit_card_terminal_code varchar(255),
  currency_amount numeric(15,3),
  currency_id integer,
  currency_ratio numeric(18,6),
  digital_authorization_num integer,
  digital_payment_id integer,
  hash_code varchar(255),
  is_equalization numeric(1),
  is_prepayment numeric(1),
  operator_id integer,
  pay_at_table_terminal_id integer,
  payment_id integer,
  payment_timestamp timestamp,
  transaction_id integer,
  voucher_id integer,
  voucher_quantity numeric(15,3)
);
CREATE TABLE trans_point_campaigns (
  added_discount numeric(15,3),
  completely_used numeric(1),
  operator_code varchar(255),
  point_campaign_id integer,
  points_balance numeric(15,3),
  points_card_num varchar(50),
  points_expiration_date timestamp,
  points_gained numeric(15,3),
  points_spent numeric(15,3),
  points_used numeric(1),
  remaining_discount numeric(15,3),
  remaining_discount_promo_id integer,
  shop_code varchar(255),
  till_code varchar(255),
  trans_date timestamp,
  trans_deleted numeric(1),
  transaction_id integer,
  used_discount numeric(15,3)
);
CREATE TABLE trans_preprints_signatures (
  preprint_date timestamp,
  preprint_num integer,
  signature text,
  transaction_id integer
);
CREATE TABLE trans_printjobs (
  automatic_insert numeric(1),
  bookkeeping_date timestamp,
  compressed_job_data text,
  job_data text,
  transaction_id integer
);
CREATE TABLE trans_promotions (
  activation_barcode varchar(255),
  activation_variablepart varchar(255),
  amount numeric(15,3),
  articles_amount numeric(15,3),
  discount numeric(15,3),
  hash_code varchar(255),
  offered_amount numeric(15,3),
  operator_id integer,
  promotion_id integer,
  promotion_timestamp timestamp,
  quantity numeric(15,3),
  supervisor_id integer,
  transaction_id integer
);
CREATE TABLE trans_refund_vouchers (
  barcode varchar(255),
  expiration_date timestamp,
  payment_hash_code varchar(255),
  transaction_id integer,
  unused_value numeric(15,3),
  usage_date timestamp,
  usage_shop_id integer,
  voucher_id integer,
  voucher_value numeric(15,3)
);
CREATE TABLE trans_renranix_orders (
  amount numeric(15,3),
  covers varchar(255),
  delivery_date timestamp,
  delivery_type integer,
  hash_code varchar(255),
  order_id integer,
  renranix_id integer,
  transaction_id integer
);
CREATE TABLE trans_renranix_vouchers (
  amount numeric(15,3),
  exported numeric(1),
  renranix_barcode varchar(255),
  transaction_id integer
);
CREATE TABLE trans_serialized_data (
  compressed_serialized_data text,
  transaction_id integer
);
CREATE TABLE trans_signatures (
  compressed_file varchar(255),
  operation_date timestamp,
  operation_type varchar(1),
  print_num numeric(1),
  signature text,
  trans_num integer,
  transaction_id integer
);
CREATE TABLE trans_subsidies (
  discount_hash_code varchar(255),
  fixed_share numeric(15,3),
  hash_code varchar(255),
  is_following_passage numeric(1),
  is_supplement numeric(1),
  num_subsidies integer,
  scalable_amount numeric(15,3),
  scalable_passages varchar(255),
  scaled_amount numeric(15,3),
  scaled_passages varchar(255),
  subsidy_amount numeric(15,3),
  subsidy_id integer,
  transaction_id integer
);
CREATE TABLE trans_subsidy_fixarticles (
  article_hash_code varchar(255),
  article_type integer,
  fixed_amount numeric(15,3),
  subsidy_id integer,
  transaction_id integer,
  vat_percent numeric(18,6)
);
CREATE TABLE trans_tables (
  bill_num integer,
  hall_num integer,
  opening_time timestamp,
  operator_id integer,
  table_num varchar(255),
  transaction_id integer
);
CREATE TABLE trans_taxes (
  article_tax numeric(15,3),
  manual_tax_amount numeric(15,3),
  manual_tax_id integer,
  manual_tax_qty numeric(15,3),
  tax_amount numeric(15,3),
  tax_percent numeric(18,6),
  tax_percent_2 numeric(18,6),
  taxable_amount numeric(15,3),
  transaction_id integer,
  vat_id integer
);
CREATE TABLE trans_ticket_restaurants (
  issuer_code varchar(255),
  payment_hash_code varchar(255),
  serial_num integer,
  ticket_barcode varchar(255),
  transaction_id integer,
  usage_year integer,
  validity_year integer
);
CREATE TABLE trans_totals (
  signature text,
  transaction_id integer
);
CREATE TABLE trans_vats (
  gross_amount numeric(15,3),
  net_amount numeric(15,3),
  transaction_id integer,
  vat_amount numeric(15,3),
  vat_id integer,
  vat_percent numeric(18,6)
);
CREATE TABLE trans_voucherman_vouchers (
  article_hash_code varchar(255),
  barcode varchar(255),
  current_value numeric(15,3),
  expiration_date timestamp,
  hash_code varchar(255),
  issue_date timestamp,
  issue_value numeric(15,3),
  transaction_id integer,
  usage_date timestamp,
  voucherman_voucher_id integer
);
CREATE TABLE transaction_causals (
  id integer,
  code integer,
  comment_required numeric(1),
  description varchar(255),
  in_statistics numeric(1),
  qsr_destination_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE transaction_links (
  link_type integer,
  parent_till_id integer,
  parent_trans_date timestamp,
  parent_trans_num integer,
  transaction_id integer
);
CREATE TABLE transaction_tables_fields (
  column_id integer,
  column_name varchar(255),
  table_name varchar(255)
);
CREATE TABLE transactions (
  id integer,
  beginning_timestamp timestamp,
  bookkeeping_date timestamp,
  card_num varchar(50),
  comment_text text,
  currency varchar(255),
  currency_ratio numeric(18,6),
  delete_operator_id integer,
  delete_timestamp timestamp,
  delete_type integer,
  fiscal_bill integer,
  fiscal_invoice integer,
  fiscal_receipt integer,
  fiscal_return_id integer,
  fiscal_vat_code varchar(255),
  fr_document_number integer,
  fr_document_type varchar(1),
  guests_num integer,
  guid varchar(255),
  invoice_date timestamp,
  lines_number integer,
  notprinted_amount numeric(15,3),
  offline_trans numeric(1),
  ond_deposit numeric(1),
  ond_guid varchar(255),
  ond_type integer,
  operator_id integer,
  orig_trans_guid varchar(255),
  original_operator_id integer,
  pricelevel_id integer,
  print_count integer,
  print_count_expense integer,
  print_count_invoice integer,
  print_count_receipt integer,
  print_count_transaction integer,
  profit_center_activity_id integer,
  profit_center_id integer,
  progressive_amount numeric(15,3),
  receipt_date timestamp,
  resumed_trans_num integer,
  shop_id integer,
  software_version integer,
  table_operator_id integer,
  tax_amount numeric(15,3),
  tax_exempt_code varchar(255),
  till_id integer,
  total_amount numeric(15,3),
  total_expenses numeric(15,3),
  trans_date timestamp,
  trans_num integer,
  transaction_causal_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE uom_groups (
  id integer,
  code varchar(20),
  description varchar(255),
  PRIMARY KEY (id)
);
CREATE TABLE uom_units (
  id integer,
  description varchar(255),
  display_description varchar(255),
  factor numeric(18,6),
  formula varchar(255),
  is_default numeric(1),
  uom_group_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE user_admin_parameters (
  id integer,
  operator_id integer,
  parameters text,
  PRIMARY KEY (id)
);
CREATE TABLE vat_modifications (
  id integer,
  country integer,
  description varchar(255),
  modification_date timestamp,
  new_vat_id integer,
  region_id integer,
  state integer,
  vat_id integer,
  vat_percent numeric(18,6),
  PRIMARY KEY (id)
);
CREATE TABLE vat_overrides (
  id integer,
  country integer,
  description varchar(255),
  new_vat_id integer,
  region_id integer,
  state integer,
  vat_id integer,
  vat_percent numeric(18,6),
  PRIMARY KEY (id)
);
CREATE TABLE vats (
  id integer,
  code varchar(20),
  description varchar(255),
  notes text,
  rt_vat_id integer,
  tax_rebate_percent numeric(18,6),
  tax_rebate_threshold numeric(15,3),
  vat_percent numeric(18,6),
  visibility_criteria_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE vending_machine_articles (
  id integer,
  till_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE visibility_categories (
  id integer,
  apply_articles numeric(1),
  apply_customers numeric(1),
  apply_operators numeric(1),
  apply_popup numeric(1),
  apply_pricelevels numeric(1),
  apply_prodcenters numeric(1),
  apply_reports numeric(1),
  apply_shoptills numeric(1),
  apply_tables numeric(1),
  code varchar(255),
  description varchar(255),
  PRIMARY KEY (id)
);
CREATE TABLE visibility_criteria (
  id integer,
  code integer,
  description varchar(255),
  visibility_category_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE vms_shops_visibility (
  shop_id integer,
  visibility_list varchar(255)
);
CREATE TABLE voucher_refund_overrides (
  id integer,
  max_refund_amount numeric(15,3),
  min_refund_amount numeric(15,3),
  refund_voucher_id integer,
  shop_id integer,
  voucher_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE voucherman_voucher_values (
  voucher_value numeric(15,3),
  voucherman_voucher_id integer
);
CREATE TABLE voucherman_vouchers (
  id integer,
  issue_shop_only numeric(1),
  keep_used_voucher_days numeric(1),
  payback_voucher numeric(15,3),
  sale_article_id integer,
  usable_offline numeric(1),
  PRIMARY KEY (id)
);
CREATE TABLE vouchers (
  id integer,
  abc_group_id integer,
  code integer,
  description varchar(255),
  discount_id integer,
  invoice_company_id integer,
  is_valid numeric(1),
  issuer_code varchar(255),
  issuer_code2 varchar(255),
  offline_check_days integer,
  pay_non_food_articles numeric(1),
  payment_id integer,
  prepay_revaluation_id integer,
  refund_barcode_prefix varchar(255),
  refund_given numeric(1),
  revaluation_id integer,
  use_in_prepayment numeric(1),
  visibility_criteria_id integer,
  voucher_value numeric(15,3),
  PRIMARY KEY (id)
);
CREATE TABLE web_payments (
  id integer,
  amount numeric(15,3),
  authorization_id varchar(255),
  authorization_state integer,
  balance_write_till_id integer,
  balance_write_timestamp timestamp,
  balance_write_trans_num integer,
  bonus_amount numeric(15,3),
  card_num varchar(50),
  guid varchar(255),
  payment_timestamp timestamp,
  provider_name varchar(255),
  PRIMARY KEY (id)
);
CREATE TABLE wildcard_promotion_barcodes (
  activation_barcode varchar(255),
  date_to timestamp,
  description varchar(255),
  promotion_id integer
);
CREATE TABLE withdrawal_items (
  id integer,
  currency_id integer,
  insert_details numeric(1),
  payment_id integer,
  payment_type integer,
  voucher_id integer,
  withdrawal_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE withdrawal_trans_curr (
  id integer,
  count_ident integer,
  quantity numeric(15,3),
  value numeric(15,3),
  withd_trans_item_hash_code integer,
  withdrawal_trans_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE withdrawal_trans_items (
  id integer,
  credit_card_id integer,
  currency_id integer,
  hash_code integer,
  payment_id integer,
  payment_type integer,
  quantity numeric(15,3),
  total_amount numeric(15,3),
  value numeric(15,3),
  voucher_id integer,
  withdrawal_trans_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE withdrawal_trans_links (
  link_type integer,
  parent_withdrawaltrans_date timestamp,
  parent_withdrawaltrans_till_id integer,
  withdrawaltrans_id integer
);
CREATE TABLE withdrawal_transactions (
  id integer,
  amount numeric(15,3),
  bookkeeping_date timestamp,
  comment_text text,
  currency varchar(255),
  currency_ratio numeric(18,6),
  delete_operator_id integer,
  delete_timestamp timestamp,
  operator_id integer,
  shop_id integer,
  till_id integer,
  withdrawal_date timestamp,
  withdrawal_id integer,
  withdrawal_num integer,
  withdrawal_type integer,
  PRIMARY KEY (id)
);
CREATE TABLE withdrawals (
  id integer,
  code integer,
  comment_required numeric(1),
  description varchar(255),
  safe_as_counterpart varchar(255),
  template_id integer,
  withdrawal_type integer,
  PRIMARY KEY (id)
);
CREATE TABLE wonds_definitions (
  id integer,
  check_shops_minutes integer,
  code varchar(255),
  description varchar(255),
  http_server_address varchar(255),
  http_server_port integer,
  inv_sup_tokens_timeout integer,
  invalidate_messages_timeout integer,
  invalidate_tokens_timeout integer,
  refresh_db_minutes integer,
  tcp_server_address varchar(255),
  tcp_server_port integer,
  tcp_svr_adrs_xclint varchar(255),
  token_security_enabled numeric(1),
  PRIMARY KEY (id)
);
CREATE TABLE wonds_virtual_tills (
  virtual_till_id integer,
  zensaro_id integer
);
CREATE TABLE zensaro_article_validitites (
  article_id integer,
  date_from timestamp,
  date_to timestamp,
  time_from varchar(255),
  time_to varchar(255)
);
CREATE TABLE zensaro_card_num_barcode (
  id integer,
  barcode varchar(255),
  card_num varchar(50),
  expiration_date timestamp,
  PRIMARY KEY (id)
);
CREATE TABLE zensaro_email_parameters (
  id integer,
  mail_subject varchar(255),
  message_body text,
  template_id integer,
  template_mail_id integer,
  trans_type integer,
  PRIMARY KEY (id)
);
CREATE TABLE zensaro_lan_mapping (
  id integer,
  iso_code varchar(255),
  params_id integer,
  quavorix_lan_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE zensaro_menu_validitites (
  menu_id integer
);
CREATE TABLE zensaro_news_management (
  id integer,
  body text,
  code varchar(255),
  title varchar(255),
  valid_from timestamp,
  valid_to timestamp,
  visibility_criteria_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE zensaro_news_mgm_images (
  id integer,
  bitmap_file bytea,
  file_crc integer,
  image_number integer,
  zensaro_news_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE zensaro_parameters (
  id integer,
  cheque_payment_id integer,
  credit_limit_high numeric(15,3),
  creditcard_id integer,
  creditcard_payment_id integer,
  cust_attr_category_id integer,
  customer_payment_id integer,
  customer_topup_pay_id integer,
  customer_visibility_id integer,
  debitor_payment_id integer,
  discounted_items_readonly numeric(1),
  email_template_id integer,
  freeze_order_items numeric(1),
  keep_table_ownership numeric(1),
  mail_support_receivers varchar(255),
  operator_id integer,
  over_tcp_int_address varchar(255),
  over_tcp_int_adrs_xclint varchar(255),
  over_tcp_int_port integer,
  override_version varchar(255),
  prepay_limit_high numeric(15,3),
  prepay_limit_low numeric(15,3),
  smtp_settings_id integer,
  split_keeporder numeric(1),
  superuser_password varchar(255),
  superuser_username varchar(255),
  table_items_approval numeric(1),
  table_numitems_approval integer,
  tcp_internal_server_address varchar(255),
  tcp_internal_server_port integer,
  tcp_internal_svr_adrs_xclint varchar(255),
  verify_customers_via_email numeric(1),
  voucher_id integer,
  voucher_payment_id integer,
  weborders_payment_id integer,
  zensaro_discount_id integer,
  PRIMARY KEY (id)
);
CREATE TABLE zensaro_popup_items (
  abc_area_id integer,
  article_id integer,
  comment_id integer,
  line_num integer,
  popup_layer_id integer
);
CREATE TABLE zensaro_push_config (
  enabled numeric(1),
  event_type integer,
  item_status integer,
  message text,
  push_notif_param_id integer,
  push_vldty varchar(255),
  send_type numeric(1),
  title varchar(255)
);
CREATE TABLE zensaro_push_notif_param (
  id integer,
  fmc_auth_token text,
  polling_seconds integer,
  PRIMARY KEY (id)
);
CREATE TABLE zensaro_push_notifications (
  id integer,
  additional_information varchar(255),
  card_num varchar(50),
  creation_time timestamp,
  event_type integer,
  status integer,
  PRIMARY KEY (id)
);
CREATE TABLE zensaro_shop_push_config (
  enabled numeric(1),
  event_type integer,
  item_status integer,
  message text,
  push_vldty varchar(255),
  send_type numeric(1),
  shop_id integer,
  title varchar(255)
);
CREATE TABLE zws_settings_profiles (
  id integer,
  additional_info text,
  client_id varchar(255),
  client_secret varchar(255),
  code varchar(255),
  description varchar(255),
  password varchar(255),
  url varchar(255),
  username varchar(255),
  PRIMARY KEY (id)
);

-- Columns the Admin's forms and their plug-ins' editors and grids bind (found with the forms
-- opened, plug-ins loaded), and an id for the tables the forms edit in grids: the grids keep
-- their rows by it.
ALTER TABLE articles ADD COLUMN ond_boxes_count integer, ADD COLUMN ond_preparation_time integer, ADD COLUMN ond_preparation_weight numeric(15,3), ADD COLUMN qsra_category_id integer, ADD COLUMN qsra_cook_time integer, ADD COLUMN sco_article_denied numeric(1), ADD COLUMN sco_is_pinned numeric(1), ADD COLUMN sco_ordering_group integer;
ALTER TABLE article_popup_layers ADD COLUMN zensaro_pattern_code varchar(255);
ALTER TABLE customers ADD COLUMN customer_type_id integer, ADD COLUMN gender integer, ADD COLUMN name varchar(255), ADD COLUMN place_of_birth varchar(255);
ALTER TABLE groups ADD COLUMN sco_ordering_group integer;
ALTER TABLE menus ADD COLUMN ond_is_for_delivery numeric(1), ADD COLUMN ond_is_for_dine_in numeric(1), ADD COLUMN ond_is_for_take_away numeric(1), ADD COLUMN ond_preparation_time integer, ADD COLUMN ond_preparation_weight numeric(15,3), ADD COLUMN sco_ordering_group integer;
ALTER TABLE operators ADD COLUMN zensaro_web_operator numeric(1);
ALTER TABLE payments ADD COLUMN debitor_payment_behavior integer, ADD COLUMN obrolix_payment_code varchar(255), ADD COLUMN stornare_dai_corrispettivi numeric(1);
ALTER TABLE production_centers ADD COLUMN qsra_force_print numeric(1);
ALTER TABLE promotions ADD COLUMN apply_promo_renranix_order numeric(1);
ALTER TABLE report_ss_sched_groups ADD COLUMN exp_daysofmonth varchar(255), ADD COLUMN exp_daysofweek varchar(255), ADD COLUMN exp_lastdate timestamp, ADD COLUMN exp_months varchar(255), ADD COLUMN exp_repeatexec numeric(1), ADD COLUMN exp_repeatminutes integer, ADD COLUMN exp_stoptime integer, ADD COLUMN exp_time integer, ADD COLUMN exp_weeksofmonth varchar(255);
ALTER TABLE report_templates ADD COLUMN profit_center_filter numeric(1);
ALTER TABLE rt_status ADD COLUMN rttype varchar(255), ADD COLUMN serial_number varchar(255), ADD COLUMN firmware varchar(255), ADD COLUMN rt_build_number varchar(255), ADD COLUMN main_status varchar(255), ADD COLUMN sub_status varchar(255), ADD COLUMN daily_open varchar(255), ADD COLUMN no_working_period integer, ADD COLUMN file_to_send integer, ADD COLUMN old_file_to_send integer, ADD COLUMN file_rejected integer, ADD COLUMN expiry_cd timestamp, ADD COLUMN expiry_ca timestamp, ADD COLUMN training_mode numeric(1), ADD COLUMN ip_address varchar(255), ADD COLUMN ip_netmask varchar(255), ADD COLUMN ip_gateway varchar(255), ADD COLUMN ip_proxy varchar(255), ADD COLUMN ip_dns1 varchar(255), ADD COLUMN ip_dns2 varchar(255), ADD COLUMN dgfe_file_system integer, ADD COLUMN last_fw_update_result integer, ADD COLUMN archived_rej_files integer, ADD COLUMN out_of_service integer, ADD COLUMN recovery_certificate integer, ADD COLUMN rt_firmware_authentication integer, ADD COLUMN rt_ej_used_percent integer, ADD COLUMN rt_number_closure_remain integer, ADD COLUMN rt_ereceipt_date timestamp, ADD COLUMN rt_ereceipt_zrep_num integer, ADD COLUMN rt_ereceipt_files_to_send integer, ADD COLUMN rt_ereceipt_sent integer, ADD COLUMN rt_ereceipt_rej_files integer, ADD COLUMN rt_ereceipt_kind integer, ADD COLUMN lottery_request_date timestamp, ADD COLUMN lottery_zrep_num integer, ADD COLUMN lottery_files_to_send integer, ADD COLUMN lottery_old_files integer, ADD COLUMN lottery_rej_files integer, ADD COLUMN lottery_receipt_in_the_array integer, ADD COLUMN lottery_receipt_in_foldertosnd integer, ADD COLUMN lottery_receipt_ok integer, ADD COLUMN lottery_receipt_rej integer;
ALTER TABLE restaurant_halls ADD COLUMN qsra_destination_id integer, ADD COLUMN zcover_article_id integer, ADD COLUMN zcover_popup_id integer;
ALTER TABLE shop_owners ADD COLUMN obrolix_gift_causal_id integer, ADD COLUMN obrolix_ws_profiles integer;
ALTER TABLE shops ADD COLUMN c_o varchar(255), ADD COLUMN code_company_counting varchar(255), ADD COLUMN code_shop_counting varchar(255), ADD COLUMN default_profit_center_id integer, ADD COLUMN dpst_shop_artid integer, ADD COLUMN dpst_shop_delorder integer, ADD COLUMN dpst_shop_is_mdfbl numeric(1), ADD COLUMN dpst_shop_is_mndtry numeric(1), ADD COLUMN dpst_shop_payid integer, ADD COLUMN dpst_shop_prcntamt numeric(15,3), ADD COLUMN email varchar(255), ADD COLUMN ereceipt_enabled integer, ADD COLUMN ereceipt_type integer, ADD COLUMN extract_from_date varchar(255), ADD COLUMN extract_x3 numeric(1), ADD COLUMN fax varchar(255), ADD COLUMN is_ancard_enable numeric(1), ADD COLUMN latitude varchar(255), ADD COLUMN longitude varchar(255), ADD COLUMN obrolix_gift_causal_id integer, ADD COLUMN obrolix_ws_profiles integer, ADD COLUMN ond_connect_to_shop numeric(1), ADD COLUMN ond_max_order_days integer, ADD COLUMN other_infos text, ADD COLUMN phone varchar(255), ADD COLUMN print_iconic_order numeric(1), ADD COLUMN printer_iconic_id integer, ADD COLUMN profit_center_ask_each_art numeric(1), ADD COLUMN profit_center_mandatory numeric(1), ADD COLUMN profit_center_visible numeric(1), ADD COLUMN qsra_cache_time integer, ADD COLUMN qsra_dine_time numeric(1), ADD COLUMN qsra_gateway_address varchar(255), ADD COLUMN qsra_gateway_address2 varchar(255), ADD COLUMN qsra_gateway_port integer, ADD COLUMN qsra_gateway_port2 integer, ADD COLUMN qsra_mode integer, ADD COLUMN qsra_order_counter_id integer, ADD COLUMN qsra_send_checknumber numeric(1), ADD COLUMN qsra_webservice_events numeric(1), ADD COLUMN rt_nearendreceipt_fe integer, ADD COLUMN rt_nearendreceipt_sco integer, ADD COLUMN rt_nearendreceipt_virtual integer, ADD COLUMN rt_service timestamp, ADD COLUMN sco_out_of_order_msg varchar(255), ADD COLUMN sco_rc_amount numeric(15,3), ADD COLUMN sco_rc_enabled numeric(1), ADD COLUMN sco_rc_message varchar(255), ADD COLUMN sco_rc_nr_trx integer, ADD COLUMN state varchar(255), ADD COLUMN street varchar(255), ADD COLUMN use_short_description numeric(1), ADD COLUMN zcover_article_id integer, ADD COLUMN zcover_popup_id integer, ADD COLUMN zensaro_invoicing_shop_owner_id integer;
ALTER TABLE shops ADD COLUMN my_oww_status integer;
ALTER TABLE system_parameters ADD COLUMN dalsario_mea_offline numeric(1), ADD COLUMN dalsario_mea_payment_id integer, ADD COLUMN dalsario_mea_voucher_id integer, ADD COLUMN dalsario_mea_voucher_upb_id integer, ADD COLUMN invoice_customer_type_id integer, ADD COLUMN tb_barcode_prefix varchar(255);
ALTER TABLE tills ADD COLUMN can_open_socket numeric(1), ADD COLUMN ereceipt_enabled integer, ADD COLUMN ereceipt_print_qrcode numeric(1), ADD COLUMN ereceipt_type integer, ADD COLUMN obrolix_gift_causal_id integer, ADD COLUMN obrolix_ws_profiles integer, ADD COLUMN ond_default_preparation_time integer, ADD COLUMN ond_kitchen_print_type integer, ADD COLUMN ond_print_invoice numeric(1), ADD COLUMN ond_print_online_payments numeric(1), ADD COLUMN ond_printer_auto_id integer, ADD COLUMN ond_printer_auto_operator_id integer, ADD COLUMN ond_printer_auto_polling_time integer, ADD COLUMN ond_till_status_monitoring numeric(1), ADD COLUMN ond_time_slot_set_id integer, ADD COLUMN profit_center_ask_each_art integer DEFAULT 2, ADD COLUMN profit_center_mandatory integer DEFAULT 2, ADD COLUMN profit_center_visible integer DEFAULT 2, ADD COLUMN qsra_destination_id integer, ADD COLUMN rt_nearendreceipt integer, ADD COLUMN rt_till_frmw_update numeric(1), ADD COLUMN sco_admin_pwd varchar(255), ADD COLUMN sco_operator_id integer, ADD COLUMN sco_out_of_order_msg varchar(255), ADD COLUMN sco_rc_amount numeric(15,3), ADD COLUMN sco_rc_enabled numeric(1), ADD COLUMN sco_rc_message varchar(255), ADD COLUMN sco_rc_nr_trx integer, ADD COLUMN sco_tills_per_page integer, ADD COLUMN sp_enable_satispay numeric(1), ADD COLUMN sp_keys varchar(255), ADD COLUMN sp_token varchar(255), ADD COLUMN sp_use_tokens_till numeric(1), ADD COLUMN use_short_description numeric(1), ADD COLUMN wondcards_delta_vldty integer;
ALTER TABLE trans_articles ADD COLUMN article_input_mode integer, ADD COLUMN concept_store_id integer, ADD COLUMN point_campaign_id integer, ADD COLUMN used_points numeric(15,3);
ALTER TABLE trans_promotions ADD COLUMN amount_points numeric(15,3), ADD COLUMN article_points numeric(15,3), ADD COLUMN point_campaign_id integer, ADD COLUMN used_points numeric(15,3);
ALTER TABLE transactions ADD COLUMN card_num_invoice varchar(50), ADD COLUMN customer_code_invoice varchar(255), ADD COLUMN fiscal_printer_ip varchar(255), ADD COLUMN printer_serial_number varchar(255), ADD COLUMN rt_document_number varchar(255), ADD COLUMN rt_lottery_code varchar(255), ADD COLUMN rt_void_fiscal_bill_num varchar(255), ADD COLUMN rt_void_fiscal_closing_num varchar(255);
ALTER TABLE vats ADD COLUMN gyb_code varchar(255);
ALTER TABLE vouchers ADD COLUMN dalsario_mea_issuer varchar(255);
ALTER TABLE zensaro_menu_validitites ADD COLUMN date_from timestamp, ADD COLUMN date_to timestamp, ADD COLUMN time_from timestamp, ADD COLUMN time_to timestamp;
DO $$
DECLARE
  t text;
BEGIN
  FOREACH t IN ARRAY string_to_array('abc_conversions ad_active_operators art_prodcenter_overrides article_conversions article_swaps articles_art_containers articles_impexp_map_fields articles_prod_centers card_plevel_conversions dispenser_op_codes distribution_groups_items drink_dispenser_articles location_criteria menu_barcodes menu_swaps ond_cstore_prclvl_ot ond_shops_area_zones ond_pricelvl_otype ond_till_prclvl_ot pfc_promo_profitcenters_group pl_delivery_partners pl_delivery_types placeholder_conversions promo_picture_details promotion_barcodes promotion_exclusions promotion_shop_timevals region_criteria region_currency_rates region_discounts renranix_vouchers renranix_payments renranix_setup_providers report_scheduling_services report_scheduling_details report_scheduling_recip report_ss_recip_details fiscal_alert_recip_details scheduler_recip_details sco_admin_functions sco_help_pages sco_tablet_tills sco_tills_led_colors sco_tills_status sco_visible_fields sco_shops_status sco_shops_led_colors shop_owner_criteria shop_type_criteria subsidy_conversions support_mail_receivers tills_local_setup_details keyboard_key_diacritics2 persistence_tills persistence_couchdb zensaro_article_validitites zensaro_menu_validitites zensaro_popup_items zensaro_shop_push_config zensaro_push_config group_images shop_openings app_shop_menus till_actions till_prodcenter_overrides shared_printer_overrides till_extra_printers till_pay_printer_overrides wonds_virtual_tills app_art_per_shop_visible article_custom_labels takeaway_openings', ' ')
  LOOP
    EXECUTE format('ALTER TABLE %I ADD COLUMN id integer', t);
  END LOOP;
END $$;

-- The values a new row takes and the values a row cannot go without: every flag (numeric(1)) and
-- every enum column (integer named type, mode, status, state or behavior, or ending so) defaults
-- to 0; a table with an id, a code and a description needs both; a customer needs a card.
DO $$
DECLARE
  r record;
BEGIN
  FOR r IN SELECT c.table_name, c.column_name FROM information_schema.columns c
           JOIN information_schema.tables t ON t.table_schema = c.table_schema AND t.table_name = c.table_name
           WHERE c.table_schema = current_schema() AND t.table_type = 'BASE TABLE' AND c.column_default IS NULL
             AND (c.data_type = 'numeric' AND c.numeric_precision = 1 AND c.numeric_scale = 0
                  OR c.data_type = 'integer' AND c.column_name ~ '(^|_)(type|mode|status|state|behavior)$')
  LOOP
    EXECUTE format('ALTER TABLE %I ALTER COLUMN %I SET DEFAULT 0', r.table_name, r.column_name);
  END LOOP;
  FOR r IN SELECT c.table_name FROM information_schema.columns c
           JOIN information_schema.tables t ON t.table_schema = c.table_schema AND t.table_name = c.table_name
           WHERE c.table_schema = current_schema() AND t.table_type = 'BASE TABLE' AND c.column_name IN ('id', 'code', 'description')
           GROUP BY c.table_name HAVING count(*) = 3
  LOOP
    EXECUTE format('ALTER TABLE %I ALTER COLUMN code SET NOT NULL, ALTER COLUMN description SET NOT NULL', r.table_name);
  END LOOP;
END $$;
ALTER TABLE customers ALTER COLUMN card_num SET NOT NULL;
-- A customer without a card type keeps card_type NULL: the customers form's card type combo has no item 0,
-- so a 0 read back was taken for a change on every load.
ALTER TABLE customers ALTER COLUMN card_type DROP DEFAULT;
-- A withdrawal saved without a type keeps withdrawal_type NULL: the withdrawals form's Type combo has no item 0,
-- so a 0 read back after the save was taken for a change.
ALTER TABLE withdrawals ALTER COLUMN withdrawal_type DROP DEFAULT;
-- A points entry is deleted when trans_deleted is set: NULL is one not deleted (every reader asks IS NULL).
ALTER TABLE trans_point_campaigns ALTER COLUMN trans_deleted DROP DEFAULT;
-- A drawer count's items and their currency details go with it: the server replaces a shift's counts
-- by deleting them and inserting them again.
ALTER TABLE drawer_count_items ADD FOREIGN KEY (drawer_count_id) REFERENCES drawer_counts ON DELETE CASCADE;
ALTER TABLE drawer_count_items_curr ADD FOREIGN KEY (drawer_count_items_id) REFERENCES drawer_count_items ON DELETE CASCADE;
-- A withdrawal is its till's number on its date: the front-end server finds the one a till sends
-- again (deleted) by this key and updates it instead of adding a second row.
CREATE UNIQUE INDEX withdrawal_transactions_uk ON withdrawal_transactions (till_id, withdrawal_num, withdrawal_date);

SELECT sync_sequences();
