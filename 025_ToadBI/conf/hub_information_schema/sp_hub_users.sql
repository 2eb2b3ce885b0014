-- Users and groups. A hub user is a database account of the same name (it logs in with its own
-- password); its hub details are kept in hub_users. Only an administrator (role ADMIN, or root)
-- manages other users and groups.
DELIMITER $

DROP PROCEDURE IF EXISTS hub_information_schema.hub_require_admin $
CREATE PROCEDURE hub_information_schema.hub_require_admin()
  SQL SECURITY DEFINER
BEGIN
  IF NOT hub_information_schema.hub_is_admin(hub_information_schema.hub_caller()) THEN
    SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'Access denied: an administrator is required.';
  END IF;
END $

-- Runs a statement with the caller's rights: a hub user's own, the hub's when a hub procedure calls it.
DROP PROCEDURE IF EXISTS hub_information_schema.hub_exec $
CREATE PROCEDURE hub_information_schema.hub_exec(IN p_sql TEXT)
  SQL SECURITY INVOKER
BEGIN
  SET @hub_exec_sql = p_sql;
  PREPARE hub_exec_stmt FROM @hub_exec_sql;
  EXECUTE hub_exec_stmt;
  DEALLOCATE PREPARE hub_exec_stmt;
END $

DROP PROCEDURE IF EXISTS hub_information_schema.hub_grant_user $
CREATE PROCEDURE hub_information_schema.hub_grant_user(IN p_username VARCHAR(80))
  SQL SECURITY DEFINER
BEGIN
  -- the hub's tables change through its procedures; a user writes only the tables its callers write themselves,
  -- and its own database (data_<user>) and the default one (published_objects), where the publishing engine creates objects
  CALL hub_information_schema.hub_exec(CONCAT('REVOKE ALL PRIVILEGES, GRANT OPTION FROM ', QUOTE(p_username), '@''%'''));
  CALL hub_information_schema.hub_exec(CONCAT('GRANT SELECT, EXECUTE, CREATE TEMPORARY TABLES ON hub_information_schema.* TO ', QUOTE(p_username), '@''%'''));
  CALL hub_information_schema.hub_exec(CONCAT('GRANT INSERT ON hub_information_schema.hub_objects TO ', QUOTE(p_username), '@''%'''));
  CALL hub_information_schema.hub_exec(CONCAT('GRANT INSERT, UPDATE, DELETE ON hub_information_schema.hub_snapshots TO ', QUOTE(p_username), '@''%'''));
  CALL hub_information_schema.hub_exec(CONCAT('GRANT INSERT ON hub_information_schema.hub_snapshot_schedule TO ', QUOTE(p_username), '@''%'''));
  CALL hub_information_schema.hub_exec(CONCAT('GRANT INSERT, UPDATE ON hub_information_schema.hub_dropdown_list TO ', QUOTE(p_username), '@''%'''));
  CALL hub_information_schema.hub_exec(CONCAT('GRANT INSERT, DELETE ON hub_information_schema.hub_dropdown_list_value TO ', QUOTE(p_username), '@''%'''));
  CALL hub_information_schema.hub_exec(CONCAT('GRANT ALL ON `data\\_', REPLACE(REPLACE(LOWER(p_username), '`', '``'), '_', '\\_'), '`.* TO ', QUOTE(p_username), '@''%'''));
  CALL hub_information_schema.hub_exec(CONCAT('GRANT ALL ON `published\\_objects`.* TO ', QUOTE(p_username), '@''%'''));
  CALL hub_information_schema.hub_exec(CONCAT('GRANT SELECT, INSERT, UPDATE, DELETE, EXECUTE ON _toad_automation.* TO ', QUOTE(p_username), '@''%'''));
END $

DROP PROCEDURE IF EXISTS hub_information_schema.hub_create_user $
CREATE PROCEDURE hub_information_schema.hub_create_user(IN username VARCHAR(80), IN fullname VARCHAR(128), IN email VARCHAR(320), IN password VARCHAR(255))
  SQL SECURITY DEFINER
BEGIN
  CALL hub_information_schema.hub_require_admin();
  IF EXISTS (SELECT 1 FROM hub_information_schema.hub_users u WHERE u.username = username) THEN
    SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'User with the same name already exists.';
  END IF;
  CALL hub_information_schema.hub_exec(CONCAT('CREATE USER ', QUOTE(username), '@''%'' IDENTIFIED BY ', QUOTE(password)));
  CALL hub_information_schema.hub_grant_user(username);
  INSERT INTO hub_information_schema.hub_users (username, fullname, email, enabled, role) VALUES (username, fullname, email, 1, 'STANDARD');
  INSERT INTO hub_information_schema.hub_audit (audit_event, audit_description, username) VALUES ('USER_CREATED', CONCAT('User ', username, ' created.'), hub_information_schema.hub_caller());
END $

DROP PROCEDURE IF EXISTS hub_information_schema.hub_create_user_windows $
CREATE PROCEDURE hub_information_schema.hub_create_user_windows(IN username VARCHAR(80), IN fullname VARCHAR(128), IN email VARCHAR(320), IN domain VARCHAR(128))
  SQL SECURITY DEFINER
BEGIN
  CALL hub_information_schema.hub_require_admin();
  IF NOT EXISTS (SELECT 1 FROM hub_information_schema.hub_users u WHERE u.username = username) THEN
    CALL hub_information_schema.hub_exec(CONCAT('CREATE USER IF NOT EXISTS ', QUOTE(username), '@''%'' ACCOUNT LOCK'));
    CALL hub_information_schema.hub_grant_user(username);
    INSERT INTO hub_information_schema.hub_users (username, fullname, email, win_domain, enabled, role) VALUES (username, fullname, email, domain, 1, 'STANDARD');
  END IF;
END $

DROP PROCEDURE IF EXISTS hub_information_schema.hub_user_modify $
CREATE PROCEDURE hub_information_schema.hub_user_modify(IN username VARCHAR(80), IN fullname VARCHAR(128), IN email VARCHAR(320))
  SQL SECURITY DEFINER
BEGIN
  IF username <> hub_information_schema.hub_caller() THEN
    CALL hub_information_schema.hub_require_admin();
  END IF;
  UPDATE hub_information_schema.hub_users u SET u.fullname = fullname, u.email = email WHERE u.username = username;
END $

DROP PROCEDURE IF EXISTS hub_information_schema.hub_user_convert_windows $
CREATE PROCEDURE hub_information_schema.hub_user_convert_windows(IN username VARCHAR(80), IN domain VARCHAR(128))
  SQL SECURITY DEFINER
BEGIN
  CALL hub_information_schema.hub_require_admin();
  UPDATE hub_information_schema.hub_users u SET u.win_domain = domain WHERE u.username = username;
END $

DROP PROCEDURE IF EXISTS hub_information_schema.hub_drop_user $
CREATE PROCEDURE hub_information_schema.hub_drop_user(IN username VARCHAR(80))
  SQL SECURITY DEFINER
BEGIN
  CALL hub_information_schema.hub_require_admin();
  IF username = 'root' THEN
    SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'The administrator account cannot be removed.';
  END IF;
  CALL hub_information_schema.hub_exec(CONCAT('DROP USER IF EXISTS ', QUOTE(username), '@''%'''));
  DELETE FROM hub_information_schema.hub_group_users WHERE hub_group_users.username = username;
  DELETE FROM hub_information_schema.hub_object_shares WHERE shared_with = username;
  DELETE FROM hub_information_schema.hub_email_unsubscription WHERE hub_email_unsubscription.username = username;
  DELETE FROM hub_information_schema.hub_users WHERE hub_users.username = username;
  INSERT INTO hub_information_schema.hub_audit (audit_event, audit_description, username) VALUES ('USER_DELETED', CONCAT('User ', username, ' removed.'), hub_information_schema.hub_caller());
END $

DROP PROCEDURE IF EXISTS hub_information_schema.hub_user_disable $
CREATE PROCEDURE hub_information_schema.hub_user_disable(IN username VARCHAR(80))
  SQL SECURITY DEFINER
BEGIN
  CALL hub_information_schema.hub_require_admin();
  CALL hub_information_schema.hub_exec(CONCAT('ALTER USER ', QUOTE(username), '@''%'' ACCOUNT LOCK'));
  UPDATE hub_information_schema.hub_users u SET u.enabled = 0 WHERE u.username = username;
END $

DROP PROCEDURE IF EXISTS hub_information_schema.hub_user_enable $
CREATE PROCEDURE hub_information_schema.hub_user_enable(IN username VARCHAR(80), IN password VARCHAR(255))
  SQL SECURITY DEFINER
BEGIN
  CALL hub_information_schema.hub_require_admin();
  IF password IS NOT NULL THEN
    CALL hub_information_schema.hub_exec(CONCAT('ALTER USER ', QUOTE(username), '@''%'' IDENTIFIED BY ', QUOTE(password)));
  END IF;
  CALL hub_information_schema.hub_exec(CONCAT('ALTER USER ', QUOTE(username), '@''%'' ACCOUNT UNLOCK'));
  UPDATE hub_information_schema.hub_users u SET u.enabled = 1 WHERE u.username = username;
END $

DROP PROCEDURE IF EXISTS hub_information_schema.hub_set_user_password $
CREATE PROCEDURE hub_information_schema.hub_set_user_password(IN username VARCHAR(80), IN password VARCHAR(255))
  SQL SECURITY DEFINER
BEGIN
  IF username <> hub_information_schema.hub_caller() THEN
    CALL hub_information_schema.hub_require_admin();
  END IF;
  CALL hub_information_schema.hub_exec(CONCAT('ALTER USER ', QUOTE(username), '@''%'' IDENTIFIED BY ', QUOTE(password)));
END $

DROP PROCEDURE IF EXISTS hub_information_schema.hub_set_user_role $
CREATE PROCEDURE hub_information_schema.hub_set_user_role(IN username VARCHAR(80), IN role VARCHAR(16))
  SQL SECURITY DEFINER
BEGIN
  CALL hub_information_schema.hub_require_admin();
  IF UPPER(role) NOT IN ('STANDARD', 'POWER', 'ADMIN') THEN
    SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'The role must be STANDARD, POWER or ADMIN.';
  END IF;
  UPDATE hub_information_schema.hub_users u SET u.role = UPPER(role) WHERE u.username = username;
END $

DROP PROCEDURE IF EXISTS hub_information_schema.hub_set_user_key $
CREATE PROCEDURE hub_information_schema.hub_set_user_key(IN database_name VARCHAR(64), IN credentials VARCHAR(4096))
  SQL SECURITY DEFINER
BEGIN
  REPLACE INTO hub_information_schema.hub_user_keys (database_name, username, credentials) VALUES (database_name, hub_information_schema.hub_caller(), credentials);
END $

DROP PROCEDURE IF EXISTS hub_information_schema.hub_drop_user_key $
CREATE PROCEDURE hub_information_schema.hub_drop_user_key(IN database_name VARCHAR(64), IN username VARCHAR(80))
  SQL SECURITY DEFINER
BEGIN
  DELETE FROM hub_information_schema.hub_user_keys WHERE hub_user_keys.database_name = database_name AND hub_user_keys.username = IFNULL(username, hub_information_schema.hub_caller());
END $

DROP PROCEDURE IF EXISTS hub_information_schema.hub_create_group $
CREATE PROCEDURE hub_information_schema.hub_create_group(IN groupname VARCHAR(80), IN fullname VARCHAR(128), IN email VARCHAR(320), IN win_domain VARCHAR(128), IN description VARCHAR(1024), IN notes VARCHAR(1024))
  SQL SECURITY DEFINER
BEGIN
  IF EXISTS (SELECT 1 FROM hub_information_schema.hub_groups g WHERE g.groupname = groupname) THEN
    SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'Group with the same name already exists.';
  END IF;
  INSERT INTO hub_information_schema.hub_groups (groupname, fullname, email, win_domain, description, notes, owner, modified_by, modified_at)
    VALUES (groupname, fullname, email, win_domain, description, notes, hub_information_schema.hub_caller(), hub_information_schema.hub_caller(), NOW(6));
END $

DROP PROCEDURE IF EXISTS hub_information_schema.hub_require_group_owner $
CREATE PROCEDURE hub_information_schema.hub_require_group_owner(IN p_groupname VARCHAR(80))
  SQL SECURITY DEFINER
BEGIN
  IF NOT hub_information_schema.hub_is_admin(hub_information_schema.hub_caller())
     AND NOT EXISTS (SELECT 1 FROM hub_information_schema.hub_groups g WHERE g.groupname = p_groupname AND g.owner = hub_information_schema.hub_caller()) THEN
    SIGNAL SQLSTATE '45000' SET MESSAGE_TEXT = 'Access denied: only the group owner or an administrator can change the group.';
  END IF;
END $

DROP PROCEDURE IF EXISTS hub_information_schema.hub_drop_group $
CREATE PROCEDURE hub_information_schema.hub_drop_group(IN groupname VARCHAR(80))
  SQL SECURITY DEFINER
BEGIN
  CALL hub_information_schema.hub_require_group_owner(groupname);
  DELETE FROM hub_information_schema.hub_group_users WHERE hub_group_users.groupname = groupname;
  DELETE FROM hub_information_schema.hub_object_groups WHERE shared_with = groupname;
  DELETE FROM hub_information_schema.hub_groups WHERE hub_groups.groupname = groupname;
END $

DROP PROCEDURE IF EXISTS hub_information_schema.hub_group_user_add $
CREATE PROCEDURE hub_information_schema.hub_group_user_add(IN groupname VARCHAR(80), IN username VARCHAR(80))
  SQL SECURITY DEFINER
BEGIN
  CALL hub_information_schema.hub_require_group_owner(groupname);
  INSERT IGNORE INTO hub_information_schema.hub_group_users (groupname, username) VALUES (groupname, username);
END $

DROP PROCEDURE IF EXISTS hub_information_schema.hub_group_user_remove $
CREATE PROCEDURE hub_information_schema.hub_group_user_remove(IN groupname VARCHAR(80), IN username VARCHAR(80))
  SQL SECURITY DEFINER
BEGIN
  CALL hub_information_schema.hub_require_group_owner(groupname);
  DELETE FROM hub_information_schema.hub_group_users WHERE hub_group_users.groupname = groupname AND hub_group_users.username = username;
END $
