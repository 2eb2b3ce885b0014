-- The views the app server reads (hub_get_*, ui_get_* in hub_information_schema and
-- toad_auto_get_* in _toad_automation). Applied last.
CREATE OR REPLACE VIEW hub_information_schema.hub_get_version AS
  SELECT build_version, build_platform, build_timestamp, build_arch FROM hub_information_schema.hub_version;

CREATE OR REPLACE VIEW hub_information_schema.hub_get_all_users AS
  SELECT username, fullname, email, win_domain, enabled, role, created_at, last_login FROM hub_information_schema.hub_users;

CREATE OR REPLACE VIEW hub_information_schema.hub_get_groups AS
  SELECT groupname, fullname, email, win_domain, description, notes, owner, created_at, modified_by, modified_at FROM hub_information_schema.hub_groups;

CREATE OR REPLACE VIEW hub_information_schema.hub_get_group_users AS
  SELECT groupname, username FROM hub_information_schema.hub_group_users;

CREATE OR REPLACE VIEW hub_information_schema.hub_get_server_properties AS
  SELECT property_name, property_value FROM hub_information_schema.hub_server_properties;

CREATE OR REPLACE VIEW hub_information_schema.hub_get_license AS
  SELECT l.license_key, l.license_message, l.license_number, l.license_version, l.license_type, l.license_expiry, l.license_max_users,
         (SELECT COUNT(*) FROM hub_information_schema.hub_users u WHERE u.enabled = 1) AS current_users, l.license_max_servers, l.license_modules
  FROM hub_information_schema.hub_license l;

CREATE OR REPLACE VIEW hub_information_schema.hub_get_audit AS
  SELECT id AS audit_id, audit_time, audit_event, audit_description, username, database_name, object_name, sent AS sent_to_reactive FROM hub_information_schema.hub_audit;

CREATE OR REPLACE VIEW hub_information_schema.hub_get_objects AS
  SELECT database_name, object_name, object_type, display_name, description, visibility, public_can_manage, owner, created_at, modified_by, modified_at, force_update, locked_by, locked_at
  FROM hub_information_schema.hub_objects;

CREATE OR REPLACE VIEW hub_information_schema.hub_get_object_types AS
  SELECT object_type, singular_name, plural_name, contributor_name, object_storage, icon_type, icon_data FROM hub_information_schema.hub_object_types;

CREATE OR REPLACE VIEW hub_information_schema.hub_get_object_contributors AS
  SELECT contributor_name, contributor_description, database_name, api_prefixes, call_user_enabled FROM hub_information_schema.hub_contributors;

CREATE OR REPLACE VIEW hub_information_schema.hub_get_object_shares AS
  SELECT database_name, object_name, shared_with, can_manage FROM hub_information_schema.hub_object_shares;

CREATE OR REPLACE VIEW hub_information_schema.hub_get_object_groups AS
  SELECT database_name, object_name, shared_with, can_manage FROM hub_information_schema.hub_object_groups;

CREATE OR REPLACE VIEW hub_information_schema.hub_get_object_extra_properties AS
  SELECT database_name, object_name, property_name, property_value FROM hub_information_schema.hub_object_properties;

CREATE OR REPLACE VIEW hub_information_schema.hub_get_object_provenance AS
  SELECT database_name, object_name, CONCAT_WS('.', source_database_name, source_object_name) AS data_source FROM hub_information_schema.hub_object_provenance;

CREATE OR REPLACE VIEW hub_information_schema.hub_get_object_access_history AS
  SELECT id, database_name, object_name, sub_object_name, object_type, username, operation, access_time, audit_time FROM hub_information_schema.hub_object_access_history;

CREATE OR REPLACE VIEW hub_information_schema.hub_get_blobs AS
  SELECT database_name, blob_name, media_type, etag, version, file_name, modified_at, LENGTH(data) AS size FROM hub_information_schema.hub_blobs;

CREATE OR REPLACE VIEW hub_information_schema.hub_get_blob_data AS
  SELECT database_name, blob_name, 0 AS chunk, data FROM hub_information_schema.hub_blobs;

CREATE OR REPLACE VIEW hub_information_schema.hub_get_blob_links AS
  SELECT blob_name, linked_blob_name, relationship FROM hub_information_schema.hub_blob_links;

CREATE OR REPLACE VIEW hub_information_schema.hub_get_databases AS
  SELECT database_name, hub_configuration, owner, 'MySQL' AS provider_name FROM hub_information_schema.hub_databases;

CREATE OR REPLACE VIEW hub_information_schema.hub_get_tables AS
  SELECT database_name, table_name, IFNULL(subtable_name, table_name) AS subtable_name, remote_data_object FROM hub_information_schema.hub_tables;

CREATE OR REPLACE VIEW hub_information_schema.hub_get_hub_table_meta AS
  SELECT database_name, remote_data_object, table_rows, data_length, last_update FROM hub_information_schema.hub_table_meta;

CREATE OR REPLACE VIEW hub_information_schema.hub_get_views AS
  SELECT v.database_name, v.view_name, v.query_text, v.query_text AS display_query_text, NULL AS last_executed, 'OK' AS status, NULL AS status_reason
  FROM hub_information_schema.hub_views v;

CREATE OR REPLACE VIEW hub_information_schema.hub_get_view_parameters AS
  SELECT database_name, view_name, param_name, param_desc, param_type, param_value, dropdown_list_id FROM hub_information_schema.hub_view_parameters;

CREATE OR REPLACE VIEW hub_information_schema.hub_get_snapshots AS
  SELECT database_name, snapshot_name, query_text, query_text AS display_query_text, status, NULL AS status_reason, last_executed, last_executed AS last_refresh
  FROM hub_information_schema.hub_snapshots;

CREATE OR REPLACE VIEW hub_information_schema.hub_get_snapshot_schedule AS
  SELECT database_name, snapshot_name, sequence, start_at, end_at, repeat_quantity, repeat_time_unit,
         IF(repeat_quantity IS NULL, 'STATIC_LATER', 'DYNAMIC_LATER') AS refresh_type
  FROM hub_information_schema.hub_snapshot_schedule;

CREATE OR REPLACE VIEW hub_information_schema.hub_get_snapshot_schedule_alter_ddl AS
  SELECT database_name, snapshot_name, CONCAT('ALTER EVENT `', database_name, '`.`', snapshot_name, '` ENABLE') AS ddl FROM hub_information_schema.hub_snapshot_schedule;

CREATE OR REPLACE VIEW hub_information_schema.hub_get_snapshot_schedule_drop_ddl AS
  SELECT database_name, snapshot_name, sequence, CONCAT('DROP EVENT IF EXISTS `', database_name, '`.`', snapshot_name, '`') AS create_ddl FROM hub_information_schema.hub_snapshot_schedule;

CREATE OR REPLACE VIEW hub_information_schema.hub_get_user_keys AS
  SELECT database_name, username, username AS key_name, credentials AS hub_configuration FROM hub_information_schema.hub_user_keys;

CREATE OR REPLACE VIEW hub_information_schema.hub_get_public_keys_ex AS
  SELECT key_name, public_key AS rsa_modulus, NULL AS rsa_exponent FROM hub_information_schema.hub_public_keys_ex;

CREATE OR REPLACE VIEW hub_information_schema.hub_get_dropdown_list AS
  SELECT id, name, query_text, display_query_text, order_by, max_rows, owner, created_at, refreshed_at FROM hub_information_schema.hub_dropdown_list;

CREATE OR REPLACE VIEW hub_information_schema.hub_get_dropdown_list_value AS
  SELECT dropdown_list_id AS parent_id, value FROM hub_information_schema.hub_dropdown_list_value;

CREATE OR REPLACE VIEW hub_information_schema.hub_get_notifications AS
  SELECT id AS notification_id, recipient AS notification_recipient, 'USER' AS recipient_type, created_at AS notification_time, event_type AS notification_event,
         sender AS notification_sender, data AS notification_data, acknowledged AS notification_acknowledged
  FROM hub_information_schema.hub_notifications;

CREATE OR REPLACE VIEW hub_information_schema.hub_get_email_unsubscription AS
  SELECT username, user_unsubscribed, unsubscribed_email_types, personal_digest_unsubscribed_sections FROM hub_information_schema.hub_email_unsubscription;

CREATE OR REPLACE VIEW hub_information_schema.hub_get_hub_health_check_status AS
  SELECT status, last_run AS run_at, NULL AS error_desc FROM hub_information_schema.hub_health_check_status;

CREATE OR REPLACE VIEW hub_information_schema.hub_get_hub_health_check_error AS
  SELECT record_id, scenario_id, database_name, object_name, object_type, publisher FROM hub_information_schema.hub_health_check_error;

CREATE OR REPLACE VIEW hub_information_schema.hub_get_archive_config AS
  SELECT database_name, table_name, archive_by, archive_value, time_column FROM hub_information_schema.hub_archive_config;

CREATE OR REPLACE VIEW hub_information_schema.hub_get_odbc64_drivers AS
  SELECT driver_name FROM hub_information_schema.hub_odbc64_drivers;

CREATE OR REPLACE VIEW hub_information_schema.hub_get_app_server AS
  SELECT host_name, service_url AS base_address FROM hub_information_schema.hub_app_server
  UNION ALL SELECT host_name, automation_url FROM hub_information_schema.hub_app_server WHERE automation_url IS NOT NULL;

-- The hub's guest account (no password): the desktop client asks it for the app server's address before signing in.
CREATE USER IF NOT EXISTS 'guest'@'%';
GRANT SELECT ON hub_information_schema.hub_get_app_server TO 'guest'@'%';

CREATE OR REPLACE VIEW hub_information_schema.ui_get_all_folders AS
  SELECT folder_id, folder_name, folder_parent, is_secured, read_only, owner, created_at, modified_by, modified_at, attribute, visibility, public_can_manage FROM hub_information_schema.ui_folders;

CREATE OR REPLACE VIEW hub_information_schema.ui_get_folder_objects AS
  SELECT folder_id, database_name, object_name FROM hub_information_schema.ui_folder_object;

CREATE OR REPLACE VIEW hub_information_schema.ui_get_folder_shares AS
  SELECT folder_id, shared_with, can_manage, can_publish FROM hub_information_schema.ui_folder_shares WHERE is_group = 0;

CREATE OR REPLACE VIEW hub_information_schema.ui_get_folder_groups AS
  SELECT folder_id, shared_with, can_manage, can_publish FROM hub_information_schema.ui_folder_shares WHERE is_group = 1;

CREATE OR REPLACE VIEW hub_information_schema.ui_get_object_tags AS
  SELECT database_name, object_name, tag FROM hub_information_schema.ui_tags;

CREATE OR REPLACE VIEW hub_information_schema.ui_get_all_tags AS
  SELECT DISTINCT tag FROM hub_information_schema.ui_tags;

CREATE OR REPLACE VIEW _toad_automation.toad_auto_get_all_scripts AS
  SELECT s.owner, s.script_id, s.script_name, s.description, s.script, s.object_type, s.status, s.status_explanation, s.enabled, s.last_executed, s.next_execution, s.max_execution_minutes
  FROM _toad_automation.toad_auto_scripts s;

CREATE OR REPLACE VIEW _toad_automation.toad_auto_get_all_script_executions AS
  SELECT owner, script_id, execution_start, execution_end, status, exit_code FROM _toad_automation.toad_auto_script_executions;

-- the schedules, under both names the code uses
CREATE OR REPLACE VIEW _toad_automation.toad_auto_script_schedules AS
  SELECT owner, script_id, sequence, start_at, end_at, repeat_quantity, repeat_time_unit FROM _toad_automation.toad_auto_script_schedule;

CREATE OR REPLACE VIEW _toad_automation.toad_auto_get_all_script_schedules AS
  SELECT owner, script_id, sequence, start_at, end_at, repeat_quantity, repeat_time_unit FROM _toad_automation.toad_auto_script_schedule;

CREATE OR REPLACE VIEW _toad_automation.toad_auto_get_all_variables AS
  SELECT owner, script_id, name, description, type, default_value, value FROM _toad_automation.toad_auto_script_variables;

CREATE OR REPLACE VIEW _toad_automation.toad_auto_get_all_connection_keys AS
  SELECT script_owner, script_id, connection_owner, connection_id FROM _toad_automation.toad_auto_script_connection;

CREATE OR REPLACE VIEW _toad_automation.toad_auto_get_all_connection_info AS
  SELECT owner, connection_id, mediator, encription_key FROM _toad_automation.toad_auto_script_connections;

CREATE OR REPLACE VIEW _toad_automation.toad_auto_get_public_keys AS
  SELECT key_name, key_type, key_pem FROM _toad_automation.toad_auto_public_keys;

-- The hub's data objects a connection can query across connections (the client's cross-connection mapping and its
-- "Mappable Objects" list): the published data sets, snapshots and views, and the remote objects of the data
-- sources mapped into hub tables.
CREATE OR REPLACE VIEW hub_information_schema.hub_get_data_objects AS
  SELECT database_name, object_name AS remote_data_object, object_type AS remote_object_type
  FROM hub_information_schema.hub_objects WHERE object_type IN ('DATASET', 'SNAPSHOT', 'VIEW')
  UNION
  SELECT database_name, remote_data_object, 'TABLE' FROM hub_information_schema.hub_tables WHERE remote_data_object IS NOT NULL;

-- The fields of those data objects: the columns of the hub table or view that holds each one (size and scale as
-- INT, the type the client reads them as; sizes capped at 65535 as it caps them).
CREATE OR REPLACE VIEW hub_information_schema.hub_get_fields AS
  SELECT d.database_name, d.remote_data_object, c.COLUMN_NAME AS remote_field_name, c.DATA_TYPE AS data_type,
         CAST(CAST(LEAST(IFNULL(c.CHARACTER_MAXIMUM_LENGTH, IFNULL(c.NUMERIC_PRECISION, 0)), 65535) AS DECIMAL(5,0)) AS INT) AS size,
         CAST(CAST(IFNULL(c.NUMERIC_SCALE, 0) AS DECIMAL(5,0)) AS INT) AS scale, c.ORDINAL_POSITION AS position
  FROM (SELECT database_name, object_name AS remote_data_object, object_name AS table_name
        FROM hub_information_schema.hub_objects WHERE object_type IN ('DATASET', 'SNAPSHOT', 'VIEW')
        UNION ALL
        SELECT database_name, remote_data_object, table_name FROM hub_information_schema.hub_tables WHERE remote_data_object IS NOT NULL) d
  JOIN information_schema.COLUMNS c ON c.TABLE_SCHEMA = d.database_name AND c.TABLE_NAME = d.table_name;
