-- Server settings, licences, audit, notifications, e-mail subscriptions and the health check.
DELIMITER $

DROP PROCEDURE IF EXISTS hub_information_schema.hub_add_audit_entry $
CREATE PROCEDURE hub_information_schema.hub_add_audit_entry(IN id BIGINT, IN event VARCHAR(64), IN description VARCHAR(4096), IN username VARCHAR(80), IN database_name VARCHAR(64), IN object_name VARCHAR(255))
  SQL SECURITY DEFINER
BEGIN
  INSERT INTO hub_information_schema.hub_audit (audit_event, audit_description, username, database_name, object_name)
    VALUES (event, description, IFNULL(username, hub_information_schema.hub_caller()), database_name, object_name);
END $

DROP PROCEDURE IF EXISTS hub_information_schema.hub_audit_entry_mark_as_sent $
CREATE PROCEDURE hub_information_schema.hub_audit_entry_mark_as_sent(IN id BIGINT)
  SQL SECURITY DEFINER
BEGIN
  UPDATE hub_information_schema.hub_audit a SET a.sent = 1 WHERE a.id = id;
END $

DROP PROCEDURE IF EXISTS hub_information_schema.hub_set_server_property $
CREATE PROCEDURE hub_information_schema.hub_set_server_property(IN property_name VARCHAR(128), IN property_value VARCHAR(4096))
  SQL SECURITY DEFINER
BEGIN
  CALL hub_information_schema.hub_require_admin();
  REPLACE INTO hub_information_schema.hub_server_properties (property_name, property_value) VALUES (property_name, property_value);
END $

DROP PROCEDURE IF EXISTS hub_information_schema.hub_enable_log $
CREATE PROCEDURE hub_information_schema.hub_enable_log(IN level INT)
  SQL SECURITY DEFINER
BEGIN
  CALL hub_information_schema.hub_require_admin();
  IF level > 0 THEN
    SET GLOBAL general_log = 1;
  ELSE
    SET GLOBAL general_log = 0;
  END IF;
END $

DROP PROCEDURE IF EXISTS hub_information_schema.hub_set_license $
CREATE PROCEDURE hub_information_schema.hub_set_license(IN license_key VARCHAR(256), IN license_message VARCHAR(1024))
  SQL SECURITY DEFINER
BEGIN
  CALL hub_information_schema.hub_require_admin();
  SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'The licence key could not be verified: no licence service is available to this server.';
END $

DROP PROCEDURE IF EXISTS hub_information_schema.hub_drop_license $
CREATE PROCEDURE hub_information_schema.hub_drop_license(IN license_key VARCHAR(256), IN license_message VARCHAR(1024))
  SQL SECURITY DEFINER
BEGIN
  CALL hub_information_schema.hub_require_admin();
  DELETE FROM hub_information_schema.hub_license WHERE hub_license.license_key = license_key;
END $

DROP PROCEDURE IF EXISTS hub_information_schema.hub_notification_create $
CREATE PROCEDURE hub_information_schema.hub_notification_create(IN id VARCHAR(64), IN event VARCHAR(64), IN json TEXT, IN recipient VARCHAR(80), IN sender VARCHAR(80))
  SQL SECURITY DEFINER
BEGIN
  INSERT IGNORE INTO hub_information_schema.hub_notifications (id, event_type, data, recipient, sender) VALUES (IFNULL(id, UUID()), event, json, recipient, IFNULL(sender, hub_information_schema.hub_caller()));
END $

DROP PROCEDURE IF EXISTS hub_information_schema.hub_notification_create_for_role $
CREATE PROCEDURE hub_information_schema.hub_notification_create_for_role(IN event VARCHAR(64), IN json TEXT, IN role VARCHAR(16), IN sender VARCHAR(80))
  SQL SECURITY DEFINER
BEGIN
  INSERT IGNORE INTO hub_information_schema.hub_notifications (id, event_type, data, recipient, sender)
    SELECT UUID(), event, json, u.username, IFNULL(sender, hub_information_schema.hub_caller()) FROM hub_information_schema.hub_users u
    WHERE u.enabled = 1 AND (role IS NULL OR role = 'ALL' OR u.role = role);
END $

DROP PROCEDURE IF EXISTS hub_information_schema.hub_notification_create_for_object $
CREATE PROCEDURE hub_information_schema.hub_notification_create_for_object(IN database_name VARCHAR(64), IN object_name VARCHAR(255), IN event VARCHAR(64), IN json TEXT, IN managers_only TINYINT(1))
  SQL SECURITY DEFINER
BEGIN
  -- the object's owner and the users it is shared with (only those who can manage it, if managers_only)
  INSERT IGNORE INTO hub_information_schema.hub_notifications (id, event_type, data, recipient, sender)
    SELECT UUID(), event, json, o.owner, hub_information_schema.hub_caller()
    FROM hub_information_schema.hub_objects o WHERE o.database_name = database_name AND o.object_name = object_name
    UNION
    SELECT UUID(), event, json, sh.shared_with, hub_information_schema.hub_caller()
    FROM hub_information_schema.hub_object_shares sh WHERE sh.database_name = database_name AND sh.object_name = object_name
      AND (managers_only = 0 OR sh.can_manage = 1);
END $

DROP PROCEDURE IF EXISTS hub_information_schema.hub_notification_create_for_shared $
CREATE PROCEDURE hub_information_schema.hub_notification_create_for_shared(IN database_name VARCHAR(64), IN object_name VARCHAR(255), IN shared_with VARCHAR(80), IN can_manage TINYINT(1))
  SQL SECURITY DEFINER
BEGIN
  INSERT IGNORE INTO hub_information_schema.hub_notifications (id, event_type, data, recipient, sender)
    VALUES (UUID(), 'OBJECT_SHARED', JSON_OBJECT('database_name', database_name, 'object_name', object_name, 'can_manage', can_manage), shared_with, hub_information_schema.hub_caller());
END $

DROP PROCEDURE IF EXISTS hub_information_schema.hub_notification_create_for_unshared $
CREATE PROCEDURE hub_information_schema.hub_notification_create_for_unshared(IN database_name VARCHAR(64), IN object_name VARCHAR(255), IN shared_with VARCHAR(80))
  SQL SECURITY DEFINER
BEGIN
  INSERT IGNORE INTO hub_information_schema.hub_notifications (id, event_type, data, recipient, sender)
    VALUES (UUID(), 'OBJECT_UNSHARED', JSON_OBJECT('database_name', database_name, 'object_name', object_name), shared_with, hub_information_schema.hub_caller());
END $

DROP PROCEDURE IF EXISTS hub_information_schema.hub_notification_create_for_object_move $
CREATE PROCEDURE hub_information_schema.hub_notification_create_for_object_move(IN database_name VARCHAR(64), IN object_name VARCHAR(255), IN folder_id INT)
  SQL SECURITY DEFINER
BEGIN
  INSERT IGNORE INTO hub_information_schema.hub_notifications (id, event_type, data, recipient, sender)
    SELECT UUID(), 'OBJECT_MOVED', JSON_OBJECT('database_name', database_name, 'object_name', object_name, 'folder_id', folder_id), o.owner, hub_information_schema.hub_caller()
    FROM hub_information_schema.hub_objects o WHERE o.database_name = database_name AND o.object_name = object_name;
END $

DROP PROCEDURE IF EXISTS hub_information_schema.hub_notification_create_for_transferred_owner $
CREATE PROCEDURE hub_information_schema.hub_notification_create_for_transferred_owner(IN database_name VARCHAR(64), IN object_name VARCHAR(255), IN owner_name VARCHAR(80), IN owner_full_name VARCHAR(128))
  SQL SECURITY DEFINER
BEGIN
  INSERT IGNORE INTO hub_information_schema.hub_notifications (id, event_type, data, recipient, sender)
    VALUES (UUID(), 'OBJECT_OWNER_TRANSFERRED', JSON_OBJECT('database_name', database_name, 'object_name', object_name, 'owner_full_name', owner_full_name), owner_name, hub_information_schema.hub_caller());
END $

DROP PROCEDURE IF EXISTS hub_information_schema.hub_notification_acknowledge $
CREATE PROCEDURE hub_information_schema.hub_notification_acknowledge(IN id VARCHAR(64))
  SQL SECURITY DEFINER
BEGIN
  UPDATE hub_information_schema.hub_notifications n SET n.acknowledged = 1 WHERE n.id = id AND n.recipient = hub_information_schema.hub_caller();
END $

DROP PROCEDURE IF EXISTS hub_information_schema.hub_email_unsubscription_update $
CREATE PROCEDURE hub_information_schema.hub_email_unsubscription_update(IN username VARCHAR(80), IN user_unsubscribed TINYINT(1), IN unsubscribed_email_types VARCHAR(255), IN personal_digest_unsubscribed_sections VARCHAR(255))
  SQL SECURITY DEFINER
BEGIN
  REPLACE INTO hub_information_schema.hub_email_unsubscription (username, user_unsubscribed, unsubscribed_email_types, personal_digest_unsubscribed_sections)
    VALUES (username, IFNULL(user_unsubscribed, 0), unsubscribed_email_types, personal_digest_unsubscribed_sections);
END $

DROP PROCEDURE IF EXISTS hub_information_schema.hub_health_check_run $
CREATE PROCEDURE hub_information_schema.hub_health_check_run()
  SQL SECURITY DEFINER
BEGIN
  CALL hub_information_schema.hub_require_admin();
  UPDATE hub_information_schema.hub_health_check_status SET status = 'RUNNING', last_run = NOW(6) WHERE id = 1;
  DELETE FROM hub_information_schema.hub_health_check_error;
  INSERT INTO hub_information_schema.hub_health_check_error (scenario_id, database_name, object_name, object_type, publisher)
    SELECT 1, o.database_name, o.object_name, o.object_type, o.owner FROM hub_information_schema.hub_objects o
    WHERE o.object_type IN ('TABLE', 'SNAPSHOT') AND NOT EXISTS (SELECT 1 FROM information_schema.tables t WHERE t.table_schema = o.database_name AND t.table_name = o.object_name);
  INSERT INTO hub_information_schema.hub_health_check_error (scenario_id, database_name, object_name, object_type, publisher)
    SELECT 10, f.database_name, f.object_name, NULL, NULL FROM hub_information_schema.ui_folder_object f
    WHERE NOT EXISTS (SELECT 1 FROM hub_information_schema.hub_objects o WHERE o.database_name = f.database_name AND o.object_name = f.object_name);
  INSERT INTO hub_information_schema.hub_health_check_error (scenario_id, database_name, object_name, object_type, publisher)
    SELECT 11, o.database_name, o.object_name, o.object_type, o.owner FROM hub_information_schema.hub_objects o
    WHERE NOT EXISTS (SELECT 1 FROM hub_information_schema.hub_users u WHERE u.username = o.owner);
  UPDATE hub_information_schema.hub_health_check_status SET status = 'COMPLETE' WHERE id = 1;
END $

DROP PROCEDURE IF EXISTS hub_information_schema.hub_health_check_repair $
CREATE PROCEDURE hub_information_schema.hub_health_check_repair(IN record_ids TEXT)
  SQL SECURITY DEFINER
BEGIN
  CALL hub_information_schema.hub_require_admin();
  DELETE fo FROM hub_information_schema.ui_folder_object fo JOIN hub_information_schema.hub_health_check_error e
    ON e.database_name = fo.database_name AND e.object_name = fo.object_name
    WHERE FIND_IN_SET(e.record_id, record_ids) AND e.scenario_id = 10;
  DELETE o FROM hub_information_schema.hub_objects o JOIN hub_information_schema.hub_health_check_error e
    ON e.database_name = o.database_name AND e.object_name = o.object_name
    WHERE FIND_IN_SET(e.record_id, record_ids) AND e.scenario_id <> 10;
  DELETE FROM hub_information_schema.hub_health_check_error WHERE FIND_IN_SET(record_id, record_ids);
END $

DROP PROCEDURE IF EXISTS hub_information_schema.hub_health_check_repair_transfer_objects_owner $
CREATE PROCEDURE hub_information_schema.hub_health_check_repair_transfer_objects_owner(IN record_id INT, IN username VARCHAR(80))
  SQL SECURITY DEFINER
BEGIN
  CALL hub_information_schema.hub_require_admin();
  UPDATE hub_information_schema.hub_objects o JOIN hub_information_schema.hub_health_check_error e
    ON e.database_name = o.database_name AND e.object_name = o.object_name
    SET o.owner = username WHERE e.record_id = record_id;
  DELETE FROM hub_information_schema.hub_health_check_error WHERE hub_health_check_error.record_id = record_id;
END $
