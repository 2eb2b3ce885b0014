-- Published objects (artifacts), their content (blobs), sharing, properties, tags and access.
-- The caller must be able to manage an object to change it (hub_is_user_manager).
DELIMITER $

DROP PROCEDURE IF EXISTS hub_information_schema.hub_require_manager $
CREATE PROCEDURE hub_information_schema.hub_require_manager(IN p_database_name VARCHAR(64), IN p_object_name VARCHAR(255))
  SQL SECURITY DEFINER
BEGIN
  IF hub_information_schema.hub_object_exists(p_database_name, p_object_name)
     AND NOT hub_information_schema.hub_is_user_manager(p_database_name, p_object_name, NULL, hub_information_schema.hub_caller()) THEN
    SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'Access denied: you cannot manage this object.';
  END IF;
END $

DROP PROCEDURE IF EXISTS hub_information_schema.hub_register_object $
CREATE PROCEDURE hub_information_schema.hub_register_object(IN database_name VARCHAR(64), IN object_name VARCHAR(255), IN object_type VARCHAR(64), IN description VARCHAR(4096))
  SQL SECURITY DEFINER
BEGIN
  CALL hub_information_schema.hub_require_manager(database_name, object_name);
  INSERT INTO hub_information_schema.hub_objects (database_name, object_name, object_type, display_name, description, owner, modified_by, modified_at)
    VALUES (database_name, object_name, UPPER(object_type), object_name, description, hub_information_schema.hub_caller(), hub_information_schema.hub_caller(), NOW(6))
    ON DUPLICATE KEY UPDATE description = VALUES(description), modified_by = VALUES(modified_by), modified_at = VALUES(modified_at);
  -- the publisher (a hub user) reads the rows of the data set, table, view or snapshot it published
  IF UPPER(object_type) IN ('DATASET', 'TABLE', 'VIEW', 'SNAPSHOT') AND EXISTS (SELECT 1 FROM mysql.user u WHERE u.User = hub_information_schema.hub_caller() AND u.Host = '%')
     AND EXISTS (SELECT 1 FROM information_schema.tables t WHERE t.table_schema = database_name AND t.table_name = object_name) THEN
    CALL hub_information_schema.hub_exec(CONCAT('GRANT SELECT ON `', REPLACE(database_name, '`', '``'), '`.`', REPLACE(object_name, '`', '``'), '` TO ',
      QUOTE(hub_information_schema.hub_caller()), '@''%'''));
  END IF;
  INSERT INTO hub_information_schema.hub_audit (audit_event, audit_description, username, database_name, object_name)
    VALUES ('OBJECT_PUBLISHED', CONCAT('Object ', object_name, ' published.'), hub_information_schema.hub_caller(), database_name, object_name);
END $

DROP PROCEDURE IF EXISTS hub_information_schema.hub_update_object $
CREATE PROCEDURE hub_information_schema.hub_update_object(IN database_name VARCHAR(64), IN object_name VARCHAR(255))
  SQL SECURITY DEFINER
BEGIN
  CALL hub_information_schema.hub_require_manager(database_name, object_name);
  UPDATE hub_information_schema.hub_objects o SET o.modified_by = hub_information_schema.hub_caller(), o.modified_at = NOW(6)
    WHERE o.database_name = database_name AND o.object_name = object_name;
END $

DROP PROCEDURE IF EXISTS hub_information_schema.hub_drop_object $
CREATE PROCEDURE hub_information_schema.hub_drop_object(IN database_name VARCHAR(64), IN object_name VARCHAR(255), IN object_type VARCHAR(64))
  SQL SECURITY DEFINER
BEGIN
  CALL hub_information_schema.hub_require_manager(database_name, object_name);
  -- a published data set, table, view or snapshot goes with its data
  IF UPPER(object_type) IN ('DATASET', 'TABLE', 'VIEW', 'SNAPSHOT') THEN
    SET @hub_drop_target = CONCAT('`', REPLACE(database_name, '`', '``'), '`.`', REPLACE(object_name, '`', '``'), '`');
    CALL hub_information_schema.hub_exec(CONCAT('DROP VIEW IF EXISTS ', @hub_drop_target));
    CALL hub_information_schema.hub_exec(CONCAT('DROP TABLE IF EXISTS ', @hub_drop_target));
  END IF;
  DELETE FROM hub_information_schema.hub_object_shares WHERE hub_object_shares.database_name = database_name AND hub_object_shares.object_name = object_name;
  DELETE FROM hub_information_schema.hub_object_groups WHERE hub_object_groups.database_name = database_name AND hub_object_groups.object_name = object_name;
  DELETE FROM hub_information_schema.hub_object_properties WHERE hub_object_properties.database_name = database_name AND hub_object_properties.object_name = object_name;
  DELETE FROM hub_information_schema.ui_tags WHERE ui_tags.database_name = database_name AND ui_tags.object_name = object_name;
  DELETE FROM hub_information_schema.ui_folder_object WHERE ui_folder_object.database_name = database_name AND ui_folder_object.object_name = object_name;
  DELETE FROM hub_information_schema.hub_blobs WHERE hub_blobs.database_name = database_name AND hub_blobs.blob_name = object_name;
  DELETE FROM hub_information_schema.hub_objects WHERE hub_objects.database_name = database_name AND hub_objects.object_name = object_name;
  INSERT INTO hub_information_schema.hub_audit (audit_event, audit_description, username, database_name, object_name)
    VALUES ('OBJECT_DROPPED', CONCAT('Object ', object_name, ' dropped.'), hub_information_schema.hub_caller(), database_name, object_name);
END $

DROP PROCEDURE IF EXISTS hub_information_schema.hub_drop_blob $
CREATE PROCEDURE hub_information_schema.hub_drop_blob(IN database_name VARCHAR(64), IN blob_name VARCHAR(255))
  SQL SECURITY DEFINER
BEGIN
  CALL hub_information_schema.hub_require_manager(database_name, blob_name);
  DELETE FROM hub_information_schema.hub_blobs WHERE hub_blobs.database_name = database_name AND hub_blobs.blob_name = blob_name;
END $

DROP PROCEDURE IF EXISTS hub_information_schema.hub_blob_store $
CREATE PROCEDURE hub_information_schema.hub_blob_store(IN database_name VARCHAR(64), IN blob_name VARCHAR(255), IN media_type VARCHAR(255), IN etag VARCHAR(255), IN data LONGBLOB)
  SQL SECURITY DEFINER
BEGIN
  CALL hub_information_schema.hub_require_manager(database_name, blob_name);
  INSERT INTO hub_information_schema.hub_blobs (database_name, blob_name, media_type, etag, version, data, modified_at)
    VALUES (database_name, blob_name, media_type, etag, 1, data, NOW(6))
    ON DUPLICATE KEY UPDATE media_type = VALUES(media_type), etag = VALUES(etag), version = version + 1, data = VALUES(data), modified_at = VALUES(modified_at);
END $

DROP PROCEDURE IF EXISTS hub_information_schema.hub_blob_store_concat $
CREATE PROCEDURE hub_information_schema.hub_blob_store_concat(IN database_name VARCHAR(64), IN blob_name VARCHAR(255), IN data LONGBLOB)
  SQL SECURITY DEFINER
BEGIN
  CALL hub_information_schema.hub_require_manager(database_name, blob_name);
  UPDATE hub_information_schema.hub_blobs b SET b.data = CONCAT(IFNULL(b.data, ''), data), b.modified_at = NOW(6)
    WHERE b.database_name = database_name AND b.blob_name = blob_name;
END $

DROP PROCEDURE IF EXISTS hub_information_schema.hub_blob_links_add $
CREATE PROCEDURE hub_information_schema.hub_blob_links_add(IN blob_name VARCHAR(255), IN linked_blob_name VARCHAR(255), IN relationship VARCHAR(64))
  SQL SECURITY DEFINER
BEGIN
  INSERT IGNORE INTO hub_information_schema.hub_blob_links (blob_name, linked_blob_name, relationship) VALUES (blob_name, linked_blob_name, IFNULL(relationship, ''));
END $

DROP PROCEDURE IF EXISTS hub_information_schema.hub_blob_links_remove $
CREATE PROCEDURE hub_information_schema.hub_blob_links_remove(IN blob_name VARCHAR(255), IN linked_blob_name VARCHAR(255), IN relationship VARCHAR(64))
  SQL SECURITY DEFINER
BEGIN
  DELETE FROM hub_information_schema.hub_blob_links WHERE hub_blob_links.blob_name = blob_name AND hub_blob_links.linked_blob_name = linked_blob_name AND hub_blob_links.relationship = IFNULL(relationship, '');
END $

DROP PROCEDURE IF EXISTS hub_information_schema.hub_blob_links_clear $
CREATE PROCEDURE hub_information_schema.hub_blob_links_clear(IN blob_name VARCHAR(255))
  SQL SECURITY DEFINER
BEGIN
  DELETE FROM hub_information_schema.hub_blob_links WHERE hub_blob_links.blob_name = blob_name;
END $

DROP PROCEDURE IF EXISTS hub_information_schema.hub_object_set_display_name $
CREATE PROCEDURE hub_information_schema.hub_object_set_display_name(IN database_name VARCHAR(64), IN object_name VARCHAR(255), IN display_name VARCHAR(255))
  SQL SECURITY DEFINER
BEGIN
  CALL hub_information_schema.hub_require_manager(database_name, object_name);
  UPDATE hub_information_schema.hub_objects o SET o.display_name = display_name, o.modified_by = hub_information_schema.hub_caller(), o.modified_at = NOW(6)
    WHERE o.database_name = database_name AND o.object_name = object_name;
END $

DROP PROCEDURE IF EXISTS hub_information_schema.hub_object_set_force_update $
CREATE PROCEDURE hub_information_schema.hub_object_set_force_update(IN database_name VARCHAR(64), IN object_name VARCHAR(255), IN force_update TINYINT(1))
  SQL SECURITY DEFINER
BEGIN
  CALL hub_information_schema.hub_require_manager(database_name, object_name);
  UPDATE hub_information_schema.hub_objects o SET o.force_update = force_update WHERE o.database_name = database_name AND o.object_name = object_name;
END $

DROP PROCEDURE IF EXISTS hub_information_schema.hub_object_set_extra_property $
CREATE PROCEDURE hub_information_schema.hub_object_set_extra_property(IN database_name VARCHAR(64), IN object_name VARCHAR(255), IN property_name VARCHAR(128), IN property_value VARCHAR(4096))
  SQL SECURITY DEFINER
BEGIN
  CALL hub_information_schema.hub_require_manager(database_name, object_name);
  IF property_value IS NULL THEN
    DELETE FROM hub_information_schema.hub_object_properties WHERE hub_object_properties.database_name = database_name AND hub_object_properties.object_name = object_name AND hub_object_properties.property_name = property_name;
  ELSE
    REPLACE INTO hub_information_schema.hub_object_properties (database_name, object_name, property_name, property_value) VALUES (database_name, object_name, property_name, property_value);
  END IF;
END $

DROP PROCEDURE IF EXISTS hub_information_schema.hub_share_object $
CREATE PROCEDURE hub_information_schema.hub_share_object(IN database_name VARCHAR(64), IN object_name VARCHAR(255), IN description VARCHAR(4096), IN visibility VARCHAR(16), IN public_can_manage TINYINT(1))
  SQL SECURITY DEFINER
BEGIN
  CALL hub_information_schema.hub_require_manager(database_name, object_name);
  UPDATE hub_information_schema.hub_objects o SET o.description = description, o.visibility = UPPER(visibility), o.public_can_manage = IFNULL(public_can_manage, 0),
    o.modified_by = hub_information_schema.hub_caller(), o.modified_at = NOW(6)
    WHERE o.database_name = database_name AND o.object_name = object_name;
END $

DROP PROCEDURE IF EXISTS hub_information_schema.hub_share_add_user $
CREATE PROCEDURE hub_information_schema.hub_share_add_user(IN database_name VARCHAR(64), IN object_name VARCHAR(255), IN shared_with VARCHAR(80), IN can_manage TINYINT(1))
  SQL SECURITY DEFINER
BEGIN
  CALL hub_information_schema.hub_require_manager(database_name, object_name);
  REPLACE INTO hub_information_schema.hub_object_shares (database_name, object_name, shared_with, can_manage) VALUES (database_name, object_name, shared_with, IFNULL(can_manage, 0));
END $

DROP PROCEDURE IF EXISTS hub_information_schema.hub_share_add_group $
CREATE PROCEDURE hub_information_schema.hub_share_add_group(IN database_name VARCHAR(64), IN object_name VARCHAR(255), IN shared_with VARCHAR(80), IN can_manage TINYINT(1))
  SQL SECURITY DEFINER
BEGIN
  CALL hub_information_schema.hub_require_manager(database_name, object_name);
  REPLACE INTO hub_information_schema.hub_object_groups (database_name, object_name, shared_with, can_manage) VALUES (database_name, object_name, shared_with, IFNULL(can_manage, 0));
END $

DROP PROCEDURE IF EXISTS hub_information_schema.hub_share_remove_user $
CREATE PROCEDURE hub_information_schema.hub_share_remove_user(IN database_name VARCHAR(64), IN object_name VARCHAR(255), IN shared_with VARCHAR(80))
  SQL SECURITY DEFINER
BEGIN
  CALL hub_information_schema.hub_require_manager(database_name, object_name);
  DELETE FROM hub_information_schema.hub_object_shares WHERE hub_object_shares.database_name = database_name AND hub_object_shares.object_name = object_name AND hub_object_shares.shared_with = shared_with;
END $

DROP PROCEDURE IF EXISTS hub_information_schema.hub_share_remove_group $
CREATE PROCEDURE hub_information_schema.hub_share_remove_group(IN database_name VARCHAR(64), IN object_name VARCHAR(255), IN shared_with VARCHAR(80))
  SQL SECURITY DEFINER
BEGIN
  CALL hub_information_schema.hub_require_manager(database_name, object_name);
  DELETE FROM hub_information_schema.hub_object_groups WHERE hub_object_groups.database_name = database_name AND hub_object_groups.object_name = object_name AND hub_object_groups.shared_with = shared_with;
END $

DROP PROCEDURE IF EXISTS hub_information_schema.hub_object_grant $
CREATE PROCEDURE hub_information_schema.hub_object_grant(IN database_name VARCHAR(64), IN object_name VARCHAR(255), IN username VARCHAR(80))
  SQL SECURITY DEFINER
BEGIN
  CALL hub_information_schema.hub_require_manager(database_name, object_name);
  UPDATE hub_information_schema.hub_objects o SET o.owner = username, o.modified_by = hub_information_schema.hub_caller(), o.modified_at = NOW(6)
    WHERE o.database_name = database_name AND o.object_name = object_name;
  INSERT INTO hub_information_schema.hub_audit (audit_event, audit_description, username, database_name, object_name)
    VALUES ('OBJECT_OWNER_TRANSFERRED', CONCAT('Owner of ', object_name, ' set to ', username, '.'), hub_information_schema.hub_caller(), database_name, object_name);
END $

DROP PROCEDURE IF EXISTS hub_information_schema.hub_lock_object $
CREATE PROCEDURE hub_information_schema.hub_lock_object(IN database_name VARCHAR(64), IN object_name VARCHAR(255))
  SQL SECURITY DEFINER
BEGIN
  CALL hub_information_schema.hub_require_manager(database_name, object_name);
  UPDATE hub_information_schema.hub_objects o SET o.locked_by = hub_information_schema.hub_caller(), o.locked_at = NOW(6) WHERE o.database_name = database_name AND o.object_name = object_name;
END $

DROP PROCEDURE IF EXISTS hub_information_schema.hub_unlock_object $
CREATE PROCEDURE hub_information_schema.hub_unlock_object(IN database_name VARCHAR(64), IN object_name VARCHAR(255))
  SQL SECURITY DEFINER
BEGIN
  CALL hub_information_schema.hub_require_manager(database_name, object_name);
  UPDATE hub_information_schema.hub_objects o SET o.locked_by = NULL, o.locked_at = NULL WHERE o.database_name = database_name AND o.object_name = object_name;
END $

DROP PROCEDURE IF EXISTS hub_information_schema.hub_rename_dataset $
CREATE PROCEDURE hub_information_schema.hub_rename_dataset(IN database_name VARCHAR(64), IN dataset_name VARCHAR(255), IN new_dataset_name VARCHAR(255))
  SQL SECURITY DEFINER
BEGIN
  CALL hub_information_schema.hub_object_set_display_name(database_name, dataset_name, new_dataset_name);
END $

DROP PROCEDURE IF EXISTS hub_information_schema.hub_rename_snapshot $
CREATE PROCEDURE hub_information_schema.hub_rename_snapshot(IN database_name VARCHAR(64), IN snapshot_name VARCHAR(255), IN new_snapshot_name VARCHAR(255))
  SQL SECURITY DEFINER
BEGIN
  CALL hub_information_schema.hub_object_set_display_name(database_name, snapshot_name, new_snapshot_name);
END $

DROP PROCEDURE IF EXISTS hub_information_schema.hub_rename_view $
CREATE PROCEDURE hub_information_schema.hub_rename_view(IN database_name VARCHAR(64), IN view_name VARCHAR(255), IN new_view_name VARCHAR(255))
  SQL SECURITY DEFINER
BEGIN
  CALL hub_information_schema.hub_object_set_display_name(database_name, view_name, new_view_name);
END $

DROP PROCEDURE IF EXISTS hub_information_schema.hub_view_set_parameter $
CREATE PROCEDURE hub_information_schema.hub_view_set_parameter(IN database_name VARCHAR(64), IN view_name VARCHAR(255), IN param_name VARCHAR(128), IN param_desc VARCHAR(1024), IN param_type VARCHAR(64), IN param_value VARCHAR(4096))
  SQL SECURITY DEFINER
BEGIN
  CALL hub_information_schema.hub_require_manager(database_name, view_name);
  REPLACE INTO hub_information_schema.hub_view_parameters (database_name, view_name, param_name, param_desc, param_type, param_value) VALUES (database_name, view_name, param_name, param_desc, param_type, param_value);
END $

DROP PROCEDURE IF EXISTS hub_information_schema.hub_snapshot_schedule_clear $
CREATE PROCEDURE hub_information_schema.hub_snapshot_schedule_clear(IN database_name VARCHAR(64), IN snapshot_name VARCHAR(255))
  SQL SECURITY DEFINER
BEGIN
  CALL hub_information_schema.hub_require_manager(database_name, snapshot_name);
  DELETE FROM hub_information_schema.hub_snapshot_schedule WHERE hub_snapshot_schedule.database_name = database_name AND hub_snapshot_schedule.snapshot_name = snapshot_name;
END $

-- The snapshot's and the dropdown lists' statements run with the caller's rights (hub_exec).
DROP PROCEDURE IF EXISTS hub_information_schema.hub_snapshot_execute $
CREATE PROCEDURE hub_information_schema.hub_snapshot_execute(IN p_database_name VARCHAR(64), IN p_snapshot_name VARCHAR(255))
  SQL SECURITY INVOKER
BEGIN
  DECLARE v_query LONGTEXT;
  CALL hub_information_schema.hub_require_manager(p_database_name, p_snapshot_name);
  SELECT s.query_text INTO v_query FROM hub_information_schema.hub_snapshots s WHERE s.database_name = p_database_name AND s.snapshot_name = p_snapshot_name;
  IF v_query IS NULL THEN
    SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'Snapshot failed to refresh and snapshot does not exist.';
  END IF;
  UPDATE hub_information_schema.hub_snapshots s SET s.status = 'running' WHERE s.database_name = p_database_name AND s.snapshot_name = p_snapshot_name;
  CALL hub_information_schema.hub_exec(CONCAT('DROP TABLE IF EXISTS `', p_database_name, '`.`', p_snapshot_name, '`'));
  CALL hub_information_schema.hub_exec(CONCAT('CREATE TABLE `', p_database_name, '`.`', p_snapshot_name, '` AS ', v_query));
  UPDATE hub_information_schema.hub_snapshots s SET s.status = 'done', s.last_executed = NOW(6) WHERE s.database_name = p_database_name AND s.snapshot_name = p_snapshot_name;
END $

DROP PROCEDURE IF EXISTS hub_information_schema.hub_map_database $
CREATE PROCEDURE hub_information_schema.hub_map_database(IN database_name VARCHAR(64), IN hub_configuration TEXT)
  SQL SECURITY DEFINER
BEGIN
  CALL hub_information_schema.hub_exec(CONCAT('CREATE DATABASE IF NOT EXISTS `', database_name, '`'));
  INSERT INTO hub_information_schema.hub_databases (database_name, hub_configuration, owner) VALUES (database_name, hub_configuration, hub_information_schema.hub_caller())
    ON DUPLICATE KEY UPDATE hub_configuration = VALUES(hub_configuration);
  INSERT IGNORE INTO hub_information_schema.hub_objects (database_name, object_name, object_type, display_name, owner) VALUES (database_name, database_name, 'DATABASE', database_name, hub_information_schema.hub_caller());
END $

DROP PROCEDURE IF EXISTS hub_information_schema.hub_unmap_database $
CREATE PROCEDURE hub_information_schema.hub_unmap_database(IN database_name VARCHAR(64))
  SQL SECURITY DEFINER
BEGIN
  CALL hub_information_schema.hub_require_manager(database_name, database_name);
  DELETE FROM hub_information_schema.hub_databases WHERE hub_databases.database_name = database_name;
  DELETE FROM hub_information_schema.hub_objects WHERE hub_objects.database_name = database_name AND hub_objects.object_type = 'DATABASE';
END $

DROP PROCEDURE IF EXISTS hub_information_schema.hub_drop_private_keys $
CREATE PROCEDURE hub_information_schema.hub_drop_private_keys(IN object_database_name VARCHAR(64), IN object_name VARCHAR(255), IN key_database_name VARCHAR(64))
  SQL SECURITY DEFINER
BEGIN
  CALL hub_information_schema.hub_require_manager(object_database_name, object_name);
  DELETE FROM hub_information_schema.hub_user_keys WHERE database_name = key_database_name;
END $

DROP PROCEDURE IF EXISTS hub_information_schema.hub_drop_shared_key $
CREATE PROCEDURE hub_information_schema.hub_drop_shared_key(IN object_database_name VARCHAR(64), IN object_name VARCHAR(255), IN shared_key_database_name VARCHAR(64), IN shared_key_name VARCHAR(255))
  SQL SECURITY DEFINER
BEGIN
  CALL hub_information_schema.hub_require_manager(object_database_name, object_name);
  DELETE FROM hub_information_schema.hub_object_properties WHERE database_name = shared_key_database_name AND hub_object_properties.object_name = shared_key_name AND property_name = 'shared_key';
END $

DROP PROCEDURE IF EXISTS hub_information_schema.hub_add_object_access_record $
CREATE PROCEDURE hub_information_schema.hub_add_object_access_record(IN database_name VARCHAR(64), IN object_name VARCHAR(255), IN sub_object_name VARCHAR(255), IN operation VARCHAR(64))
  SQL SECURITY DEFINER
BEGIN
  INSERT INTO hub_information_schema.hub_object_access_history (database_name, object_name, sub_object_name, object_type, username, operation)
    SELECT database_name, object_name, sub_object_name, (SELECT o.object_type FROM hub_information_schema.hub_objects o WHERE o.database_name = database_name AND o.object_name = object_name), hub_information_schema.hub_caller(), operation;
END $

DROP PROCEDURE IF EXISTS hub_information_schema.hub_register_object_contributor $
CREATE PROCEDURE hub_information_schema.hub_register_object_contributor(IN contributor_name VARCHAR(64), IN contributor_description VARCHAR(1024), IN database_name VARCHAR(64), IN api_prefixes VARCHAR(1024), IN call_user_enabled TINYINT(1))
  SQL SECURITY DEFINER
BEGIN
  REPLACE INTO hub_information_schema.hub_contributors (contributor_name, contributor_description, database_name, api_prefixes, call_user_enabled)
    VALUES (contributor_name, contributor_description, database_name, api_prefixes, IFNULL(call_user_enabled, 0));
END $

DROP PROCEDURE IF EXISTS hub_information_schema.hub_register_object_type $
CREATE PROCEDURE hub_information_schema.hub_register_object_type(IN object_type VARCHAR(64), IN singular_name VARCHAR(128), IN plural_name VARCHAR(128), IN contributor_name VARCHAR(64), IN object_storage VARCHAR(32), IN call_object_drop VARCHAR(255), IN flags_object_drop INT)
  SQL SECURITY DEFINER
BEGIN
  INSERT INTO hub_information_schema.hub_object_types (object_type, singular_name, plural_name, contributor_name, object_storage, call_object_drop, flags_object_drop)
    VALUES (UPPER(object_type), singular_name, plural_name, contributor_name, object_storage, call_object_drop, flags_object_drop)
    ON DUPLICATE KEY UPDATE singular_name = VALUES(singular_name), plural_name = VALUES(plural_name), contributor_name = VALUES(contributor_name),
      object_storage = VALUES(object_storage), call_object_drop = VALUES(call_object_drop), flags_object_drop = VALUES(flags_object_drop);
END $

DROP PROCEDURE IF EXISTS hub_information_schema.hub_register_object_type_icon $
CREATE PROCEDURE hub_information_schema.hub_register_object_type_icon(IN object_type VARCHAR(64), IN icon_type VARCHAR(64), IN icon_data LONGBLOB)
  SQL SECURITY DEFINER
BEGIN
  UPDATE hub_information_schema.hub_object_types t SET t.icon_type = icon_type, t.icon_data = icon_data WHERE t.object_type = UPPER(object_type);
END $

DROP PROCEDURE IF EXISTS hub_information_schema.ui_tag_add $
CREATE PROCEDURE hub_information_schema.ui_tag_add(IN database_name VARCHAR(64), IN object_name VARCHAR(255), IN tag VARCHAR(255))
  SQL SECURITY DEFINER
BEGIN
  CALL hub_information_schema.hub_require_manager(database_name, object_name);
  INSERT IGNORE INTO hub_information_schema.ui_tags (database_name, object_name, tag) VALUES (database_name, object_name, tag);
END $

DROP PROCEDURE IF EXISTS hub_information_schema.ui_tag_clear $
CREATE PROCEDURE hub_information_schema.ui_tag_clear(IN database_name VARCHAR(64), IN object_name VARCHAR(255))
  SQL SECURITY DEFINER
BEGIN
  CALL hub_information_schema.hub_require_manager(database_name, object_name);
  DELETE FROM hub_information_schema.ui_tags WHERE ui_tags.database_name = database_name AND ui_tags.object_name = object_name;
END $

DROP PROCEDURE IF EXISTS hub_information_schema.hub_dropdown_list_create $
CREATE PROCEDURE hub_information_schema.hub_dropdown_list_create(INOUT id INT, IN name VARCHAR(255), IN query_text TEXT, IN order_by VARCHAR(255), IN max_rows INT, IN display_query_text TEXT, IN insert_values_sql TEXT)
  SQL SECURITY INVOKER
BEGIN
  INSERT INTO hub_information_schema.hub_dropdown_list (name, query_text, display_query_text, order_by, max_rows, owner, refreshed_at)
    VALUES (name, query_text, display_query_text, order_by, max_rows, hub_information_schema.hub_caller(), NOW(6));
  SET id = LAST_INSERT_ID();
  IF insert_values_sql IS NOT NULL AND insert_values_sql <> '' THEN
    CALL hub_information_schema.hub_exec(REPLACE(insert_values_sql, '{id}', id));
  END IF;
END $

DROP PROCEDURE IF EXISTS hub_information_schema.hub_dropdown_list_update $
CREATE PROCEDURE hub_information_schema.hub_dropdown_list_update(IN id INT, IN name VARCHAR(255), IN query_text TEXT, IN display_query_text TEXT, IN order_by VARCHAR(255), IN max_rows INT, IN insert_values_sql TEXT)
  SQL SECURITY INVOKER
BEGIN
  UPDATE hub_information_schema.hub_dropdown_list d SET d.name = name, d.query_text = query_text, d.display_query_text = display_query_text, d.order_by = order_by, d.max_rows = max_rows, d.refreshed_at = NOW(6) WHERE d.id = id;
  DELETE FROM hub_information_schema.hub_dropdown_list_value WHERE dropdown_list_id = id;
  IF insert_values_sql IS NOT NULL AND insert_values_sql <> '' THEN
    CALL hub_information_schema.hub_exec(REPLACE(insert_values_sql, '{id}', id));
  END IF;
END $

DROP PROCEDURE IF EXISTS hub_information_schema.hub_dropdown_list_drop $
CREATE PROCEDURE hub_information_schema.hub_dropdown_list_drop(IN name VARCHAR(255))
  SQL SECURITY DEFINER
BEGIN
  DELETE v FROM hub_information_schema.hub_dropdown_list_value v JOIN hub_information_schema.hub_dropdown_list d ON d.id = v.dropdown_list_id WHERE d.name = name;
  DELETE FROM hub_information_schema.hub_dropdown_list WHERE hub_dropdown_list.name = name;
END $

DROP PROCEDURE IF EXISTS hub_information_schema.hub_dropdown_list_link $
CREATE PROCEDURE hub_information_schema.hub_dropdown_list_link(IN database_name VARCHAR(64), IN view_name VARCHAR(255), IN param_name VARCHAR(128), IN param_desc VARCHAR(1024), IN param_type VARCHAR(64), IN param_value VARCHAR(4096), IN dropdown_list_id INT)
  SQL SECURITY DEFINER
BEGIN
  CALL hub_information_schema.hub_view_set_parameter(database_name, view_name, param_name, param_desc, param_type, param_value);
  UPDATE hub_information_schema.hub_view_parameters p SET p.dropdown_list_id = dropdown_list_id
    WHERE p.database_name = database_name AND p.view_name = view_name AND p.param_name = param_name;
END $
