-- The hub's databases and tables, in their plainest working form. Applied first, on a
-- connection without a default database (then set_character_set.sql, sp_*.sql,
-- updateHubSchema.sql and createHubViews.sql, on hub_information_schema).
CREATE DATABASE IF NOT EXISTS hub_information_schema;
CREATE DATABASE IF NOT EXISTS _toad_automation;

CREATE TABLE IF NOT EXISTS hub_information_schema.hub_version (
  build_version VARCHAR(32) NOT NULL,
  build_platform VARCHAR(32) NOT NULL,
  build_timestamp VARCHAR(32) NOT NULL,
  build_arch VARCHAR(16) NOT NULL
);

CREATE TABLE IF NOT EXISTS hub_information_schema.hub_users (
  username VARCHAR(80) NOT NULL PRIMARY KEY,
  fullname VARCHAR(128) NULL,
  email VARCHAR(320) NULL,
  win_domain VARCHAR(128) NULL,
  enabled TINYINT(1) NOT NULL DEFAULT 1,
  role VARCHAR(16) NOT NULL DEFAULT 'STANDARD',
  created_at DATETIME(6) NOT NULL DEFAULT CURRENT_TIMESTAMP(6),
  last_login DATETIME(6) NULL
);

CREATE TABLE IF NOT EXISTS hub_information_schema.hub_groups (
  groupname VARCHAR(80) NOT NULL PRIMARY KEY,
  fullname VARCHAR(128) NULL,
  email VARCHAR(320) NULL,
  win_domain VARCHAR(128) NULL,
  description VARCHAR(1024) NULL,
  notes VARCHAR(1024) NULL,
  owner VARCHAR(80) NULL,
  created_at DATETIME(6) NOT NULL DEFAULT CURRENT_TIMESTAMP(6),
  modified_by VARCHAR(80) NULL,
  modified_at DATETIME(6) NULL
);

CREATE TABLE IF NOT EXISTS hub_information_schema.hub_group_users (
  groupname VARCHAR(80) NOT NULL,
  username VARCHAR(80) NOT NULL,
  PRIMARY KEY (groupname, username)
);

CREATE TABLE IF NOT EXISTS hub_information_schema.hub_server_properties (
  property_name VARCHAR(128) NOT NULL PRIMARY KEY,
  property_value VARCHAR(4096) NULL
);

CREATE TABLE IF NOT EXISTS hub_information_schema.hub_license (
  license_key VARCHAR(256) NOT NULL PRIMARY KEY,
  license_message VARCHAR(1024) NULL,
  license_number VARCHAR(64) NULL,
  license_version VARCHAR(32) NULL,
  license_type VARCHAR(32) NULL,
  license_expiry DATETIME NULL,
  license_max_users INT NULL,
  license_max_servers INT NULL,
  license_modules INT NULL
);

CREATE TABLE IF NOT EXISTS hub_information_schema.hub_audit (
  id BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  audit_time DATETIME(6) NOT NULL DEFAULT CURRENT_TIMESTAMP(6),
  audit_event VARCHAR(64) NOT NULL,
  audit_description VARCHAR(4096) NULL,
  username VARCHAR(80) NULL,
  database_name VARCHAR(64) NULL,
  object_name VARCHAR(255) NULL,
  sent TINYINT(1) NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS hub_information_schema.hub_contributors (
  contributor_name VARCHAR(64) NOT NULL PRIMARY KEY,
  contributor_description VARCHAR(1024) NULL,
  database_name VARCHAR(64) NULL,
  api_prefixes VARCHAR(1024) NULL,
  call_user_enabled TINYINT(1) NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS hub_information_schema.hub_object_types (
  object_type VARCHAR(64) NOT NULL PRIMARY KEY,
  singular_name VARCHAR(128) NULL,
  plural_name VARCHAR(128) NULL,
  contributor_name VARCHAR(64) NULL,
  object_storage VARCHAR(32) NULL,
  call_object_drop VARCHAR(255) NULL,
  flags_object_drop INT NULL,
  icon_type VARCHAR(64) NULL,
  icon_data LONGBLOB NULL
);

CREATE TABLE IF NOT EXISTS hub_information_schema.hub_objects (
  database_name VARCHAR(64) NOT NULL,
  object_name VARCHAR(255) NOT NULL,
  object_type VARCHAR(64) NOT NULL,
  display_name VARCHAR(255) NULL,
  description VARCHAR(4096) NULL,
  visibility VARCHAR(16) NOT NULL DEFAULT 'PRIVATE',
  public_can_manage TINYINT(1) NOT NULL DEFAULT 0,
  owner VARCHAR(80) NOT NULL,
  created_at DATETIME(6) NOT NULL DEFAULT CURRENT_TIMESTAMP(6),
  modified_by VARCHAR(80) NULL,
  modified_at DATETIME(6) NULL,
  force_update TINYINT(1) NOT NULL DEFAULT 0,
  locked_by VARCHAR(80) NULL,
  locked_at DATETIME(6) NULL,
  PRIMARY KEY (database_name, object_name)
);

CREATE TABLE IF NOT EXISTS hub_information_schema.hub_object_shares (
  database_name VARCHAR(64) NOT NULL,
  object_name VARCHAR(255) NOT NULL,
  shared_with VARCHAR(80) NOT NULL,
  can_manage TINYINT(1) NOT NULL DEFAULT 0,
  PRIMARY KEY (database_name, object_name, shared_with)
);

CREATE TABLE IF NOT EXISTS hub_information_schema.hub_object_groups (
  database_name VARCHAR(64) NOT NULL,
  object_name VARCHAR(255) NOT NULL,
  shared_with VARCHAR(80) NOT NULL,
  can_manage TINYINT(1) NOT NULL DEFAULT 0,
  PRIMARY KEY (database_name, object_name, shared_with)
);

CREATE TABLE IF NOT EXISTS hub_information_schema.hub_object_properties (
  database_name VARCHAR(64) NOT NULL,
  object_name VARCHAR(255) NOT NULL,
  property_name VARCHAR(128) NOT NULL,
  property_value VARCHAR(4096) NULL,
  PRIMARY KEY (database_name, object_name, property_name)
);

CREATE TABLE IF NOT EXISTS hub_information_schema.hub_object_contributors (
  database_name VARCHAR(64) NOT NULL,
  object_name VARCHAR(255) NOT NULL,
  contributor_name VARCHAR(64) NOT NULL,
  PRIMARY KEY (database_name, object_name, contributor_name)
);

CREATE TABLE IF NOT EXISTS hub_information_schema.hub_object_provenance (
  database_name VARCHAR(64) NOT NULL,
  object_name VARCHAR(255) NOT NULL,
  source_database_name VARCHAR(64) NULL,
  source_object_name VARCHAR(255) NULL
);

CREATE TABLE IF NOT EXISTS hub_information_schema.hub_object_access_history (
  id BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  database_name VARCHAR(64) NOT NULL,
  object_name VARCHAR(255) NOT NULL,
  sub_object_name VARCHAR(255) NULL,
  object_type VARCHAR(64) NULL,
  username VARCHAR(80) NOT NULL,
  operation VARCHAR(64) NULL,
  access_time DATETIME(6) NOT NULL DEFAULT CURRENT_TIMESTAMP(6),
  audit_time DATETIME(6) NOT NULL DEFAULT CURRENT_TIMESTAMP(6)
);

CREATE TABLE IF NOT EXISTS hub_information_schema.hub_blobs (
  database_name VARCHAR(64) NOT NULL,
  blob_name VARCHAR(255) NOT NULL,
  media_type VARCHAR(255) NULL,
  etag VARCHAR(255) NULL,
  version INT NOT NULL DEFAULT 1,
  file_name VARCHAR(255) NULL,
  data LONGBLOB NULL,
  modified_at DATETIME(6) NOT NULL DEFAULT CURRENT_TIMESTAMP(6),
  PRIMARY KEY (database_name, blob_name)
);

CREATE TABLE IF NOT EXISTS hub_information_schema.hub_blob_links (
  blob_name VARCHAR(255) NOT NULL,
  linked_blob_name VARCHAR(255) NOT NULL,
  relationship VARCHAR(64) NOT NULL DEFAULT '',
  PRIMARY KEY (blob_name, linked_blob_name, relationship)
);

CREATE TABLE IF NOT EXISTS hub_information_schema.hub_databases (
  database_name VARCHAR(64) NOT NULL PRIMARY KEY,
  hub_configuration TEXT NULL,
  owner VARCHAR(80) NULL
);

CREATE TABLE IF NOT EXISTS hub_information_schema.hub_tables (
  database_name VARCHAR(64) NOT NULL,
  table_name VARCHAR(255) NOT NULL,
  subtable_name VARCHAR(255) NULL,
  remote_data_object VARCHAR(1024) NULL,
  PRIMARY KEY (database_name, table_name)
);

CREATE TABLE IF NOT EXISTS hub_information_schema.hub_table_meta (
  database_name VARCHAR(64) NOT NULL,
  remote_data_object VARCHAR(255) NOT NULL,
  table_rows BIGINT NULL,
  data_length BIGINT NULL,
  last_update DATETIME(6) NULL,
  PRIMARY KEY (database_name, remote_data_object)
);

CREATE TABLE IF NOT EXISTS hub_information_schema.hub_views (
  database_name VARCHAR(64) NOT NULL,
  view_name VARCHAR(255) NOT NULL,
  query_text LONGTEXT NULL,
  PRIMARY KEY (database_name, view_name)
);

CREATE TABLE IF NOT EXISTS hub_information_schema.hub_view_parameters (
  database_name VARCHAR(64) NOT NULL,
  view_name VARCHAR(255) NOT NULL,
  param_name VARCHAR(128) NOT NULL,
  param_desc VARCHAR(1024) NULL,
  param_type VARCHAR(64) NULL,
  param_value VARCHAR(4096) NULL,
  dropdown_list_id INT NULL,
  PRIMARY KEY (database_name, view_name, param_name)
);

CREATE TABLE IF NOT EXISTS hub_information_schema.hub_snapshots (
  database_name VARCHAR(64) NOT NULL,
  snapshot_name VARCHAR(255) NOT NULL,
  query_text LONGTEXT NULL,
  status VARCHAR(32) NULL,
  last_executed DATETIME(6) NULL,
  PRIMARY KEY (database_name, snapshot_name)
);

CREATE TABLE IF NOT EXISTS hub_information_schema.hub_snapshot_schedule (
  database_name VARCHAR(64) NOT NULL,
  snapshot_name VARCHAR(255) NOT NULL,
  sequence INT NOT NULL DEFAULT 0,
  start_at DATETIME NULL,
  end_at DATETIME NULL,
  repeat_quantity INT NULL,
  repeat_time_unit VARCHAR(16) NULL,
  PRIMARY KEY (database_name, snapshot_name, sequence)
);

CREATE TABLE IF NOT EXISTS hub_information_schema.hub_user_keys (
  database_name VARCHAR(64) NOT NULL,
  username VARCHAR(80) NOT NULL,
  credentials VARCHAR(4096) NULL,
  PRIMARY KEY (database_name, username)
);

CREATE TABLE IF NOT EXISTS hub_information_schema.hub_public_keys_ex (
  key_name VARCHAR(64) NOT NULL PRIMARY KEY,
  public_key TEXT NULL
);

CREATE TABLE IF NOT EXISTS hub_information_schema.hub_dropdown_list (
  id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  name VARCHAR(255) NOT NULL UNIQUE,
  query_text TEXT NULL,
  display_query_text TEXT NULL,
  order_by VARCHAR(255) NULL,
  max_rows INT NULL,
  owner VARCHAR(80) NULL,
  created_at DATETIME(6) NOT NULL DEFAULT CURRENT_TIMESTAMP(6),
  refreshed_at DATETIME(6) NULL
);

CREATE TABLE IF NOT EXISTS hub_information_schema.hub_dropdown_list_value (
  dropdown_list_id INT NOT NULL,
  value VARCHAR(1024) NULL
);

CREATE TABLE IF NOT EXISTS hub_information_schema.hub_notifications (
  id VARCHAR(64) NOT NULL,
  event_type VARCHAR(64) NOT NULL,
  data TEXT NULL,
  recipient VARCHAR(80) NOT NULL,
  sender VARCHAR(80) NULL,
  created_at DATETIME(6) NOT NULL DEFAULT CURRENT_TIMESTAMP(6),
  acknowledged TINYINT(1) NOT NULL DEFAULT 0,
  PRIMARY KEY (id, recipient)
);

CREATE TABLE IF NOT EXISTS hub_information_schema.hub_email_unsubscription (
  username VARCHAR(80) NOT NULL PRIMARY KEY,
  user_unsubscribed TINYINT(1) NOT NULL DEFAULT 0,
  unsubscribed_email_types VARCHAR(255) NULL,
  personal_digest_unsubscribed_sections VARCHAR(255) NULL
);

CREATE TABLE IF NOT EXISTS hub_information_schema.hub_health_check_status (
  id INT NOT NULL PRIMARY KEY,
  status VARCHAR(32) NOT NULL,
  last_run DATETIME(6) NULL
);

CREATE TABLE IF NOT EXISTS hub_information_schema.hub_health_check_error (
  record_id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  scenario_id INT NOT NULL,
  database_name VARCHAR(64) NULL,
  object_name VARCHAR(255) NULL,
  object_type VARCHAR(64) NULL,
  publisher VARCHAR(80) NULL
);

CREATE TABLE IF NOT EXISTS hub_information_schema.hub_archive_config (
  database_name VARCHAR(64) NOT NULL,
  table_name VARCHAR(64) NOT NULL,
  archive_by VARCHAR(16) NOT NULL,
  archive_value INT NOT NULL,
  time_column VARCHAR(64) NULL,
  PRIMARY KEY (database_name, table_name)
);

CREATE TABLE IF NOT EXISTS hub_information_schema.hub_status_resource_usage (
  record_time DATETIME(6) NOT NULL,
  key_name VARCHAR(128) NOT NULL,
  value DOUBLE NULL,
  unit VARCHAR(16) NULL
);

CREATE TABLE IF NOT EXISTS hub_information_schema.hub_status_running_objects (
  record_time DATETIME(6) NOT NULL,
  database_name VARCHAR(64) NULL,
  object_name VARCHAR(255) NULL,
  object_type VARCHAR(64) NULL
);

CREATE TABLE IF NOT EXISTS hub_information_schema.hub_odbc64_drivers (
  driver_name VARCHAR(255) NOT NULL PRIMARY KEY
);

CREATE TABLE IF NOT EXISTS hub_information_schema.hub_app_server (
  host_name VARCHAR(255) NOT NULL PRIMARY KEY,
  service_url VARCHAR(1024) NULL,
  automation_url VARCHAR(1024) NULL
);

CREATE TABLE IF NOT EXISTS hub_information_schema.ui_folders (
  folder_id INT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  folder_name VARCHAR(255) NOT NULL,
  folder_parent INT NULL,
  is_secured TINYINT(1) NOT NULL DEFAULT 0,
  read_only TINYINT(1) NOT NULL DEFAULT 0,
  owner VARCHAR(80) NULL,
  created_at DATETIME(6) NOT NULL DEFAULT CURRENT_TIMESTAMP(6),
  modified_by VARCHAR(80) NULL,
  modified_at DATETIME(6) NULL,
  attribute VARCHAR(64) NULL,
  visibility VARCHAR(16) NOT NULL DEFAULT 'PUBLIC',
  public_can_manage TINYINT(1) NOT NULL DEFAULT 0
);

CREATE TABLE IF NOT EXISTS hub_information_schema.ui_folder_object (
  folder_id INT NOT NULL,
  database_name VARCHAR(64) NOT NULL,
  object_name VARCHAR(255) NOT NULL,
  PRIMARY KEY (database_name, object_name)
);

CREATE TABLE IF NOT EXISTS hub_information_schema.ui_folder_shares (
  folder_id INT NOT NULL,
  shared_with VARCHAR(80) NOT NULL,
  is_group TINYINT(1) NOT NULL DEFAULT 0,
  can_manage TINYINT(1) NOT NULL DEFAULT 0,
  can_publish TINYINT(1) NOT NULL DEFAULT 0,
  PRIMARY KEY (folder_id, shared_with, is_group)
);

CREATE TABLE IF NOT EXISTS hub_information_schema.ui_tags (
  database_name VARCHAR(64) NOT NULL,
  object_name VARCHAR(255) NOT NULL,
  tag VARCHAR(255) NOT NULL,
  PRIMARY KEY (database_name, object_name, tag)
);

CREATE TABLE IF NOT EXISTS _toad_automation.toad_auto_scripts (
  owner VARCHAR(80) NOT NULL,
  script_id VARCHAR(255) NOT NULL,
  script_name VARCHAR(255) NULL,
  description TEXT NULL,
  script LONGBLOB NULL,
  object_type VARCHAR(32) NOT NULL DEFAULT 'SCRIPT',
  status VARCHAR(32) NOT NULL DEFAULT 'INITIAL',
  status_explanation TEXT NULL,
  enabled TINYINT(1) NOT NULL DEFAULT 1,
  last_executed DATETIME(6) NULL,
  next_execution DATETIME(6) NULL,
  test_connection SMALLINT NULL,
  max_execution_minutes SMALLINT NULL,
  user_id VARCHAR(255) NULL,
  user_password TEXT NULL,
  user_domain VARCHAR(128) NULL,
  encryption_key TEXT NULL,
  script_location VARCHAR(1024) NULL,
  PRIMARY KEY (owner, script_id)
);

CREATE TABLE IF NOT EXISTS _toad_automation.toad_auto_script_executions (
  owner VARCHAR(80) NOT NULL,
  script_id VARCHAR(255) NOT NULL,
  execution_start DATETIME(6) NOT NULL,
  execution_end DATETIME(6) NULL,
  status VARCHAR(32) NULL,
  exit_code INT NULL,
  execution_log LONGTEXT NULL,
  PRIMARY KEY (owner, script_id, execution_start)
);

CREATE TABLE IF NOT EXISTS _toad_automation.toad_auto_script_schedule (
  owner VARCHAR(80) NOT NULL,
  script_id VARCHAR(255) NOT NULL,
  sequence INT NOT NULL DEFAULT 0,
  start_at DATETIME NULL,
  end_at DATETIME NULL,
  repeat_quantity INT NULL,
  repeat_time_unit VARCHAR(16) NULL,
  PRIMARY KEY (owner, script_id, sequence)
);

CREATE TABLE IF NOT EXISTS _toad_automation.toad_auto_script_variables (
  owner VARCHAR(80) NOT NULL,
  script_id VARCHAR(255) NOT NULL,
  name VARCHAR(128) NOT NULL,
  description VARCHAR(1024) NULL,
  type VARCHAR(64) NULL,
  default_value VARCHAR(4096) NULL,
  value VARCHAR(4096) NULL,
  PRIMARY KEY (owner, script_id, name)
);

-- the connections scripts use (mediator = the connection's saved description), and the last test of each
CREATE TABLE IF NOT EXISTS _toad_automation.toad_auto_script_connections (
  owner VARCHAR(80) NOT NULL,
  connection_id VARCHAR(255) NOT NULL,
  mediator TEXT NULL,
  encription_key TEXT NULL,
  test_date DATETIME NULL,
  test_result VARCHAR(16) NULL,
  test_description TEXT NULL,
  PRIMARY KEY (owner, connection_id)
);

-- which script uses which connection
CREATE TABLE IF NOT EXISTS _toad_automation.toad_auto_script_connection (
  script_owner VARCHAR(80) NOT NULL,
  script_id VARCHAR(255) NOT NULL,
  connection_owner VARCHAR(80) NOT NULL,
  connection_id VARCHAR(255) NOT NULL,
  PRIMARY KEY (script_owner, script_id, connection_owner, connection_id)
);

CREATE TABLE IF NOT EXISTS _toad_automation.toad_auto_artifacts (
  owner VARCHAR(80) NOT NULL,
  script_id VARCHAR(255) NOT NULL,
  artifact_name VARCHAR(255) NOT NULL,
  PRIMARY KEY (owner, script_id, artifact_name)
);

CREATE TABLE IF NOT EXISTS _toad_automation.toad_auto_errors (
  id BIGINT NOT NULL AUTO_INCREMENT PRIMARY KEY,
  owner VARCHAR(80) NULL,
  script_id VARCHAR(255) NULL,
  error_time DATETIME(6) NOT NULL DEFAULT CURRENT_TIMESTAMP(6),
  message TEXT NULL
);

CREATE TABLE IF NOT EXISTS _toad_automation.toad_auto_public_keys (
  key_name VARCHAR(64) NOT NULL,
  key_type VARCHAR(16) NOT NULL DEFAULT 'RSA',
  key_pem TEXT NULL,
  PRIMARY KEY (key_name, key_type)
);

CREATE TABLE IF NOT EXISTS _toad_automation.toad_auto_private_keys (
  key_name VARCHAR(64) NOT NULL,
  key_type VARCHAR(16) NOT NULL DEFAULT 'RSA',
  key_private BLOB NULL,
  PRIMARY KEY (key_name, key_type)
);

INSERT IGNORE INTO hub_information_schema.hub_version VALUES ('2.4.0.0', 'Linux', '2026-01-01T00:00:00Z', 'x64');
INSERT IGNORE INTO hub_information_schema.hub_users (username, fullname, email, enabled, role) VALUES ('root', 'Administrator', '', 1, 'ADMIN');
INSERT IGNORE INTO hub_information_schema.hub_server_properties (property_name, property_value) VALUES
  ('HealthCheck.AutoRun', 'false'),
  ('ui.AutomationScript.KillHangScript', 'false'),
  ('ui.SessionTimeout', '60'),
  ('ui.AllowCreateNonSecuredFolders', 'true'),
  ('ui.AllowCreateSecuredFolders', 'true'),
  ('ui.ADUserRegistrationOnly', 'false');
INSERT IGNORE INTO hub_information_schema.hub_health_check_status (id, status) VALUES (1, 'IDLE');
INSERT IGNORE INTO hub_information_schema.hub_archive_config VALUES
  ('hub_information_schema', 'hub_audit', 'DAY', 365, 'audit_time'),
  ('hub_information_schema', 'hub_object_access_history', 'DAY', 365, 'access_time');
INSERT IGNORE INTO hub_information_schema.hub_object_types (object_type, singular_name, plural_name, contributor_name, object_storage) VALUES
  ('DATASET', 'Dataset', 'Datasets', 'HUB', 'BLOB'),
  ('SCRIPT', 'Automation Script', 'Automation Scripts', 'HUB', 'BLOB'),
  ('SNAPSHOT', 'Snapshot', 'Snapshots', 'HUB', 'TABLE'),
  ('TABLE', 'Table', 'Tables', 'HUB', 'TABLE'),
  ('VIEW', 'View', 'Views', 'HUB', 'TABLE'),
  ('WORKBOOK', 'Workbook', 'Workbooks', 'HUB', 'BLOB'),
  ('DATABASE', 'Database', 'Databases', 'HUB', 'TABLE');
INSERT IGNORE INTO hub_information_schema.hub_contributors (contributor_name, contributor_description) VALUES ('HUB', 'The hub itself');
