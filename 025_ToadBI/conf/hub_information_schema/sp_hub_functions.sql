-- Functions of the hub: who the caller is, and what a user may see and manage.
DELIMITER $

DROP FUNCTION IF EXISTS hub_information_schema.hub_caller $
CREATE FUNCTION hub_information_schema.hub_caller() RETURNS VARCHAR(80) CHARSET utf8mb4
  READS SQL DATA SQL SECURITY INVOKER
BEGIN
  RETURN SUBSTRING_INDEX(USER(), '@', 1);
END $

DROP FUNCTION IF EXISTS hub_information_schema.hub_is_admin $
CREATE FUNCTION hub_information_schema.hub_is_admin(p_username VARCHAR(80)) RETURNS TINYINT(1)
  READS SQL DATA SQL SECURITY DEFINER
BEGIN
  RETURN p_username = 'root' OR EXISTS (SELECT 1 FROM hub_information_schema.hub_users u WHERE u.username = p_username AND u.role = 'ADMIN' AND u.enabled = 1);
END $

DROP FUNCTION IF EXISTS hub_information_schema.hub_user_windows_truncate $
CREATE FUNCTION hub_information_schema.hub_user_windows_truncate(p_username VARCHAR(255)) RETURNS VARCHAR(80) CHARSET utf8mb4
  DETERMINISTIC NO SQL
BEGIN
  RETURN LEFT(REPLACE(REPLACE(p_username, '\\', '_'), '.', '_'), 80);
END $

DROP FUNCTION IF EXISTS hub_information_schema.hub_is_user_inactive $
CREATE FUNCTION hub_information_schema.hub_is_user_inactive(p_username VARCHAR(80)) RETURNS TINYINT(1)
  READS SQL DATA SQL SECURITY DEFINER
BEGIN
  RETURN NOT EXISTS (SELECT 1 FROM hub_information_schema.hub_users u WHERE u.username = p_username AND u.enabled = 1);
END $

DROP FUNCTION IF EXISTS hub_information_schema.hub_user_exists $
CREATE FUNCTION hub_information_schema.hub_user_exists(p_username VARCHAR(80)) RETURNS TINYINT(1)
  READS SQL DATA SQL SECURITY DEFINER
BEGIN
  RETURN p_username = 'root' OR EXISTS (SELECT 1 FROM hub_information_schema.hub_users u WHERE u.username = p_username);
END $

DROP FUNCTION IF EXISTS hub_information_schema.hub_user_enabled $
CREATE FUNCTION hub_information_schema.hub_user_enabled(p_username VARCHAR(80)) RETURNS TINYINT(1)
  READS SQL DATA SQL SECURITY DEFINER
BEGIN
  RETURN p_username = 'root' OR EXISTS (SELECT 1 FROM hub_information_schema.hub_users u WHERE u.username = p_username AND u.enabled = 1);
END $

DROP FUNCTION IF EXISTS hub_information_schema.hub_object_exists $
CREATE FUNCTION hub_information_schema.hub_object_exists(p_database_name VARCHAR(64), p_object_name VARCHAR(255)) RETURNS TINYINT(1)
  READS SQL DATA SQL SECURITY DEFINER
BEGIN
  RETURN EXISTS (SELECT 1 FROM hub_information_schema.hub_objects o WHERE o.database_name = p_database_name AND o.object_name = p_object_name);
END $

DROP FUNCTION IF EXISTS hub_information_schema.hub_object_get_display_name $
CREATE FUNCTION hub_information_schema.hub_object_get_display_name(p_database_name VARCHAR(64), p_object_name VARCHAR(255)) RETURNS VARCHAR(255) CHARSET utf8mb4
  READS SQL DATA SQL SECURITY DEFINER
BEGIN
  RETURN (SELECT IFNULL(o.display_name, o.object_name) FROM hub_information_schema.hub_objects o WHERE o.database_name = p_database_name AND o.object_name = p_object_name);
END $

DROP FUNCTION IF EXISTS hub_information_schema.hub_create_object_name $
CREATE FUNCTION hub_information_schema.hub_create_object_name() RETURNS VARCHAR(64) CHARSET utf8mb4
  NO SQL
BEGIN
  RETURN CONCAT('o', REPLACE(UUID(), '-', ''));
END $

DROP FUNCTION IF EXISTS hub_information_schema.hub_derive_config $
CREATE FUNCTION hub_information_schema.hub_derive_config(p_database_name VARCHAR(64), p_table_name VARCHAR(255), p_type VARCHAR(64)) RETURNS TEXT CHARSET utf8mb4
  READS SQL DATA SQL SECURITY DEFINER
BEGIN
  RETURN (SELECT d.hub_configuration FROM hub_information_schema.hub_databases d WHERE d.database_name = p_database_name);
END $

DROP FUNCTION IF EXISTS hub_information_schema.hub_is_user_visible $
CREATE FUNCTION hub_information_schema.hub_is_user_visible(p_database_name VARCHAR(64), p_object_name VARCHAR(255), p_object_type VARCHAR(64), p_username VARCHAR(80)) RETURNS TINYINT(1)
  READS SQL DATA SQL SECURITY DEFINER
BEGIN
  DECLARE v_user VARCHAR(80) DEFAULT IFNULL(p_username, hub_information_schema.hub_caller());
  RETURN hub_information_schema.hub_is_admin(v_user)
    OR EXISTS (SELECT 1 FROM hub_information_schema.hub_objects o WHERE o.database_name = p_database_name AND o.object_name = p_object_name AND (o.owner = v_user OR o.visibility = 'PUBLIC'))
    OR EXISTS (SELECT 1 FROM hub_information_schema.hub_object_shares s WHERE s.database_name = p_database_name AND s.object_name = p_object_name AND s.shared_with = v_user)
    OR EXISTS (SELECT 1 FROM hub_information_schema.hub_object_groups g JOIN hub_information_schema.hub_group_users gu ON gu.groupname = g.shared_with
               WHERE g.database_name = p_database_name AND g.object_name = p_object_name AND gu.username = v_user);
END $

DROP FUNCTION IF EXISTS hub_information_schema.hub_is_user_manager $
CREATE FUNCTION hub_information_schema.hub_is_user_manager(p_database_name VARCHAR(64), p_object_name VARCHAR(255), p_object_type VARCHAR(64), p_username VARCHAR(80)) RETURNS TINYINT(1)
  READS SQL DATA SQL SECURITY DEFINER
BEGIN
  DECLARE v_user VARCHAR(80) DEFAULT IFNULL(p_username, hub_information_schema.hub_caller());
  RETURN hub_information_schema.hub_is_admin(v_user)
    OR EXISTS (SELECT 1 FROM hub_information_schema.hub_objects o WHERE o.database_name = p_database_name AND o.object_name = p_object_name AND (o.owner = v_user OR (o.visibility = 'PUBLIC' AND o.public_can_manage = 1)))
    OR EXISTS (SELECT 1 FROM hub_information_schema.hub_object_shares s WHERE s.database_name = p_database_name AND s.object_name = p_object_name AND s.shared_with = v_user AND s.can_manage = 1)
    OR EXISTS (SELECT 1 FROM hub_information_schema.hub_object_groups g JOIN hub_information_schema.hub_group_users gu ON gu.groupname = g.shared_with
               WHERE g.database_name = p_database_name AND g.object_name = p_object_name AND gu.username = v_user AND g.can_manage = 1);
END $

DROP FUNCTION IF EXISTS hub_information_schema.hub_is_manager $
CREATE FUNCTION hub_information_schema.hub_is_manager(p_database_name VARCHAR(64), p_object_name VARCHAR(255), p_username VARCHAR(80)) RETURNS TINYINT(1)
  READS SQL DATA SQL SECURITY DEFINER
BEGIN
  RETURN hub_information_schema.hub_is_user_manager(p_database_name, p_object_name, NULL, IFNULL(p_username, hub_information_schema.hub_caller()));
END $

DROP FUNCTION IF EXISTS hub_information_schema.hub_user_can_access $
CREATE FUNCTION hub_information_schema.hub_user_can_access(p_database_name VARCHAR(64), p_object_name VARCHAR(255), p_object_type VARCHAR(64), p_username VARCHAR(80)) RETURNS TINYINT(1)
  READS SQL DATA SQL SECURITY DEFINER
BEGIN
  RETURN hub_information_schema.hub_is_user_visible(p_database_name, p_object_name, p_object_type, p_username);
END $

DROP FUNCTION IF EXISTS hub_information_schema.ui_is_folder_user_visible $
CREATE FUNCTION hub_information_schema.ui_is_folder_user_visible(p_folder_id INT, p_username VARCHAR(80)) RETURNS TINYINT(1)
  READS SQL DATA SQL SECURITY DEFINER
BEGIN
  DECLARE v_user VARCHAR(80) DEFAULT IFNULL(p_username, hub_information_schema.hub_caller());
  RETURN hub_information_schema.hub_is_admin(v_user)
    OR EXISTS (SELECT 1 FROM hub_information_schema.ui_folders f WHERE f.folder_id = p_folder_id AND (f.owner = v_user OR f.visibility = 'PUBLIC' OR f.is_secured = 0))
    OR EXISTS (SELECT 1 FROM hub_information_schema.ui_folder_shares s WHERE s.folder_id = p_folder_id AND
               ((s.is_group = 0 AND s.shared_with = v_user) OR (s.is_group = 1 AND s.shared_with IN (SELECT gu.groupname FROM hub_information_schema.hub_group_users gu WHERE gu.username = v_user))));
END $

DROP FUNCTION IF EXISTS hub_information_schema.ui_is_folder_user_manager $
CREATE FUNCTION hub_information_schema.ui_is_folder_user_manager(p_folder_id INT, p_username VARCHAR(80)) RETURNS TINYINT(1)
  READS SQL DATA SQL SECURITY DEFINER
BEGIN
  DECLARE v_user VARCHAR(80) DEFAULT IFNULL(p_username, hub_information_schema.hub_caller());
  RETURN hub_information_schema.hub_is_admin(v_user)
    OR EXISTS (SELECT 1 FROM hub_information_schema.ui_folders f WHERE f.folder_id = p_folder_id AND (f.owner = v_user OR f.public_can_manage = 1))
    OR EXISTS (SELECT 1 FROM hub_information_schema.ui_folder_shares s WHERE s.folder_id = p_folder_id AND s.can_manage = 1 AND
               ((s.is_group = 0 AND s.shared_with = v_user) OR (s.is_group = 1 AND s.shared_with IN (SELECT gu.groupname FROM hub_information_schema.hub_group_users gu WHERE gu.username = v_user))));
END $

DROP FUNCTION IF EXISTS hub_information_schema.ui_is_folder_user_publisher $
CREATE FUNCTION hub_information_schema.ui_is_folder_user_publisher(p_folder_id INT, p_username VARCHAR(80)) RETURNS TINYINT(1)
  READS SQL DATA SQL SECURITY DEFINER
BEGIN
  DECLARE v_user VARCHAR(80) DEFAULT IFNULL(p_username, hub_information_schema.hub_caller());
  RETURN hub_information_schema.ui_is_folder_user_manager(p_folder_id, v_user)
    OR EXISTS (SELECT 1 FROM hub_information_schema.ui_folders f WHERE f.folder_id = p_folder_id AND f.is_secured = 0 AND f.read_only = 0)
    OR EXISTS (SELECT 1 FROM hub_information_schema.ui_folder_shares s WHERE s.folder_id = p_folder_id AND s.can_publish = 1 AND
               ((s.is_group = 0 AND s.shared_with = v_user) OR (s.is_group = 1 AND s.shared_with IN (SELECT gu.groupname FROM hub_information_schema.hub_group_users gu WHERE gu.username = v_user))));
END $

DROP FUNCTION IF EXISTS hub_information_schema.ui_sub_folder_exists $
CREATE FUNCTION hub_information_schema.ui_sub_folder_exists(p_parent_folder_id INT, p_folder_name VARCHAR(255)) RETURNS TINYINT(1)
  READS SQL DATA SQL SECURITY DEFINER
BEGIN
  RETURN EXISTS (SELECT 1 FROM hub_information_schema.ui_folders f WHERE f.folder_name = p_folder_name AND
                 ((p_parent_folder_id IS NULL OR p_parent_folder_id <= 0) AND f.folder_parent IS NULL OR f.folder_parent = p_parent_folder_id));
END $

DROP FUNCTION IF EXISTS hub_information_schema.ui_folder_object_name_exists $
CREATE FUNCTION hub_information_schema.ui_folder_object_name_exists(p_folder_id INT, p_object_type VARCHAR(64), p_object_name VARCHAR(255)) RETURNS TINYINT(1)
  READS SQL DATA SQL SECURITY DEFINER
BEGIN
  RETURN EXISTS (SELECT 1 FROM hub_information_schema.hub_objects o LEFT JOIN hub_information_schema.ui_folder_object fo ON fo.database_name = o.database_name AND fo.object_name = o.object_name
                 WHERE o.object_type = p_object_type AND IFNULL(o.display_name, o.object_name) = p_object_name AND IFNULL(fo.folder_id, -1) = IFNULL(p_folder_id, -1));
END $

DROP FUNCTION IF EXISTS hub_information_schema.ui_can_create_non_secured_folder $
CREATE FUNCTION hub_information_schema.ui_can_create_non_secured_folder() RETURNS TINYINT(1)
  READS SQL DATA SQL SECURITY DEFINER
BEGIN
  RETURN hub_information_schema.hub_is_admin(hub_information_schema.hub_caller())
    OR IFNULL((SELECT p.property_value = 'true' FROM hub_information_schema.hub_server_properties p WHERE p.property_name = 'ui.AllowCreateNonSecuredFolders'), 1);
END $

DROP FUNCTION IF EXISTS hub_information_schema.ui_can_create_secured_folder $
CREATE FUNCTION hub_information_schema.ui_can_create_secured_folder() RETURNS TINYINT(1)
  READS SQL DATA SQL SECURITY DEFINER
BEGIN
  RETURN hub_information_schema.hub_is_admin(hub_information_schema.hub_caller())
    OR IFNULL((SELECT p.property_value = 'true' FROM hub_information_schema.hub_server_properties p WHERE p.property_name = 'ui.AllowCreateSecuredFolders'), 1);
END $
