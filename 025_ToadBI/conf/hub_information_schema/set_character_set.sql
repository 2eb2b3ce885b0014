-- The hub's text is Unicode.
ALTER DATABASE hub_information_schema CHARACTER SET utf8mb4 COLLATE utf8mb4_general_ci;
ALTER DATABASE _toad_automation CHARACTER SET utf8mb4 COLLATE utf8mb4_general_ci;
