-- Folders of the web interface: a tree of folders holding objects, shared like objects are.
DELIMITER $

DROP PROCEDURE IF EXISTS hub_information_schema.ui_insert_folder $
CREATE PROCEDURE hub_information_schema.ui_insert_folder(IN p_folder_name VARCHAR(255), IN p_folder_parent INT, IN p_is_secured TINYINT(1), IN p_read_only TINYINT(1))
  SQL SECURITY DEFINER
BEGIN
  IF hub_information_schema.ui_sub_folder_exists(p_folder_parent, p_folder_name) THEN
    SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'A folder with the same name already exists.';
  END IF;
  INSERT INTO hub_information_schema.ui_folders (folder_name, folder_parent, is_secured, read_only, owner, modified_by, modified_at, visibility)
    VALUES (p_folder_name, IF(p_folder_parent <= 0, NULL, p_folder_parent), p_is_secured, p_read_only, hub_information_schema.hub_caller(), hub_information_schema.hub_caller(), NOW(6), IF(p_is_secured, 'PRIVATE', 'PUBLIC'));
END $

DROP PROCEDURE IF EXISTS hub_information_schema.ui_folder_create $
CREATE PROCEDURE hub_information_schema.ui_folder_create(IN folder_name VARCHAR(255), IN folder_parent INT)
  SQL SECURITY DEFINER
BEGIN
  IF NOT hub_information_schema.ui_can_create_non_secured_folder() THEN
    SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'Access denied: you cannot create folders.';
  END IF;
  CALL hub_information_schema.ui_insert_folder(folder_name, folder_parent, 0, 0);
END $

DROP PROCEDURE IF EXISTS hub_information_schema.ui_folder_read_only_create $
CREATE PROCEDURE hub_information_schema.ui_folder_read_only_create(IN folder_name VARCHAR(255), IN folder_parent INT)
  SQL SECURITY DEFINER
BEGIN
  CALL hub_information_schema.ui_insert_folder(folder_name, folder_parent, 0, 1);
END $

DROP PROCEDURE IF EXISTS hub_information_schema.ui_secured_folder_create $
CREATE PROCEDURE hub_information_schema.ui_secured_folder_create(IN folder_name VARCHAR(255), IN folder_parent INT)
  SQL SECURITY DEFINER
BEGIN
  IF NOT hub_information_schema.ui_can_create_secured_folder() THEN
    SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'Access denied: you cannot create secured folders.';
  END IF;
  CALL hub_information_schema.ui_insert_folder(folder_name, folder_parent, 1, 0);
  CALL hub_information_schema.ui_add_secured_folder_owner_in_share_with(folder_name, folder_parent);
END $

DROP PROCEDURE IF EXISTS hub_information_schema.ui_add_secured_folder_owner_in_share_with $
CREATE PROCEDURE hub_information_schema.ui_add_secured_folder_owner_in_share_with(IN folder_name VARCHAR(255), IN folder_parent INT)
  SQL SECURITY DEFINER
BEGIN
  INSERT IGNORE INTO hub_information_schema.ui_folder_shares (folder_id, shared_with, is_group, can_manage, can_publish)
    SELECT f.folder_id, f.owner, 0, 1, 1 FROM hub_information_schema.ui_folders f
    WHERE f.folder_name = folder_name AND (f.folder_parent = folder_parent OR (f.folder_parent IS NULL AND (folder_parent IS NULL OR folder_parent <= 0)));
END $

DROP PROCEDURE IF EXISTS hub_information_schema.ui_folder_drop $
CREATE PROCEDURE hub_information_schema.ui_folder_drop(IN folder_id INT)
  SQL SECURITY DEFINER
BEGIN
  IF NOT hub_information_schema.ui_is_folder_user_manager(folder_id, NULL) THEN
    SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'Access denied: you cannot manage this folder.';
  END IF;
  DELETE FROM hub_information_schema.ui_folder_object WHERE ui_folder_object.folder_id = folder_id;
  DELETE FROM hub_information_schema.ui_folder_shares WHERE ui_folder_shares.folder_id = folder_id;
  DELETE FROM hub_information_schema.ui_folders WHERE ui_folders.folder_id = folder_id;
END $

DROP PROCEDURE IF EXISTS hub_information_schema.ui_folder_rename $
CREATE PROCEDURE hub_information_schema.ui_folder_rename(IN folder_id INT, IN folder_name VARCHAR(255))
  SQL SECURITY DEFINER
BEGIN
  IF NOT hub_information_schema.ui_is_folder_user_manager(folder_id, NULL) THEN
    SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'Access denied: you cannot manage this folder.';
  END IF;
  UPDATE hub_information_schema.ui_folders f SET f.folder_name = folder_name, f.modified_by = hub_information_schema.hub_caller(), f.modified_at = NOW(6) WHERE f.folder_id = folder_id;
END $

DROP PROCEDURE IF EXISTS hub_information_schema.ui_folder_move $
CREATE PROCEDURE hub_information_schema.ui_folder_move(IN folder_id INT, IN folder_parent INT)
  SQL SECURITY DEFINER
BEGIN
  IF NOT hub_information_schema.ui_is_folder_user_manager(folder_id, NULL) THEN
    SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'Access denied: you cannot manage this folder.';
  END IF;
  UPDATE hub_information_schema.ui_folders f SET f.folder_parent = IF(folder_parent <= 0, NULL, folder_parent), f.modified_by = hub_information_schema.hub_caller(), f.modified_at = NOW(6) WHERE f.folder_id = folder_id;
END $

DROP PROCEDURE IF EXISTS hub_information_schema.ui_share_folder $
CREATE PROCEDURE hub_information_schema.ui_share_folder(IN folder_id INT, IN visibility VARCHAR(16), IN public_can_manage TINYINT(1))
  SQL SECURITY DEFINER
BEGIN
  IF NOT hub_information_schema.ui_is_folder_user_manager(folder_id, NULL) THEN
    SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'Access denied: you cannot manage this folder.';
  END IF;
  UPDATE hub_information_schema.ui_folders f SET f.visibility = UPPER(visibility), f.public_can_manage = IFNULL(public_can_manage, 0) WHERE f.folder_id = folder_id;
END $

DROP PROCEDURE IF EXISTS hub_information_schema.ui_share_folder_add_user $
CREATE PROCEDURE hub_information_schema.ui_share_folder_add_user(IN folder_id INT, IN shared_with VARCHAR(80), IN can_manage TINYINT(1), IN can_publish TINYINT(1))
  SQL SECURITY DEFINER
BEGIN
  REPLACE INTO hub_information_schema.ui_folder_shares (folder_id, shared_with, is_group, can_manage, can_publish) VALUES (folder_id, shared_with, 0, IFNULL(can_manage, 0), IFNULL(can_publish, 0));
END $

DROP PROCEDURE IF EXISTS hub_information_schema.ui_share_folder_add_group $
CREATE PROCEDURE hub_information_schema.ui_share_folder_add_group(IN folder_id INT, IN shared_with VARCHAR(80), IN can_manage TINYINT(1), IN can_publish TINYINT(1))
  SQL SECURITY DEFINER
BEGIN
  REPLACE INTO hub_information_schema.ui_folder_shares (folder_id, shared_with, is_group, can_manage, can_publish) VALUES (folder_id, shared_with, 1, IFNULL(can_manage, 0), IFNULL(can_publish, 0));
END $

DROP PROCEDURE IF EXISTS hub_information_schema.ui_share_folder_remove_user $
CREATE PROCEDURE hub_information_schema.ui_share_folder_remove_user(IN folder_id INT, IN shared_with VARCHAR(80))
  SQL SECURITY DEFINER
BEGIN
  DELETE FROM hub_information_schema.ui_folder_shares WHERE ui_folder_shares.folder_id = folder_id AND ui_folder_shares.shared_with = shared_with AND is_group = 0;
END $

DROP PROCEDURE IF EXISTS hub_information_schema.ui_share_folder_remove_group $
CREATE PROCEDURE hub_information_schema.ui_share_folder_remove_group(IN folder_id INT, IN shared_with VARCHAR(80))
  SQL SECURITY DEFINER
BEGIN
  DELETE FROM hub_information_schema.ui_folder_shares WHERE ui_folder_shares.folder_id = folder_id AND ui_folder_shares.shared_with = shared_with AND is_group = 1;
END $

DROP PROCEDURE IF EXISTS hub_information_schema.ui_folder_add_object $
CREATE PROCEDURE hub_information_schema.ui_folder_add_object(IN folder_id INT, IN database_name VARCHAR(64), IN object_name VARCHAR(255))
  SQL SECURITY DEFINER
BEGIN
  IF folder_id IS NULL OR folder_id <= 0 THEN
    DELETE FROM hub_information_schema.ui_folder_object WHERE ui_folder_object.database_name = database_name AND ui_folder_object.object_name = object_name;
  ELSE
    REPLACE INTO hub_information_schema.ui_folder_object (folder_id, database_name, object_name) VALUES (folder_id, database_name, object_name);
  END IF;
END $
